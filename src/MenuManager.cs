/*
 * Runs a menu that stays loaded across scenes: players pick a car and a stage from two centering
 * lists, buy locked ones with coins, see upgrade prices for each car, and get the tuned car prefab
 * to play with. Coins, ownership, the rate timer and the ad flag are stored in PlayerPrefs.
 * LoadData reads them and Unlock pushes ownership to the store items, while ConfirmPurchase and
 * UpdateCoin write them back. The centering callbacks set selectedCar and selectedStage, which the
 * buying, upgrade and car methods read by name, so a centering event must fire before those
 * methods run.
 */
using UnityEngine;
using System;

public class MenuManager : MonoBehaviour 
{
	public GameObject menuPanel;
	public MusicController music;
	public UICenterOnChild stageSelect;
	public GameObject stagePanel;
	GameObject selectedStage;
	public UICenterOnChild carSelect;
	public GameObject carPanel;
	GameObject selectedCar;
	public enum selection { driver, car, stage };
	public selection selectType = selection.stage;

	public GameObject upgradePanel;
	/// <summary>
	/// Index order follows carUnlocked and stageUnlocked, with 0 as Car or Mountain. LoadData swaps
	/// in the saved arrays when they exist, so their length comes from the save.
	/// </summary>
	public bool[] hasVehicle = new bool[0];
	public bool[] hasStage = new bool[0];

	int engLevel;
	int tyreLevel;
	int susLevel;
	int rotLevel;
	string engPref = "Engine";
	string tyrePref = "Tyre";
	string susPref = "Suspension";
	string rotPref = "Suspension";

	public UILabel engLevelLabel;
	public UILabel tyreLevelLabel;
	public UILabel susLevelLabel;
	public UILabel rotLevelLabel;

	int engPrice;
	int tyrePrice;
	int susPrice;
	int rotPrice;

	public UILabel engPriceLabel;
	public UILabel tyrePriceLabel;
	public UILabel susPriceLabel;
	public UILabel rotPriceLabel;
	
	//0 - 500
	//1 - 1000
	//2 - 1500
	//3 - 2500
	//4 - 5000
	//5 - 7500
	//6 - 10000
	//7 - 12500
	//8 - 15000
	//9 - 17500
	//10 - 20000
	string carPrices = "500/1000/1500/2500/5000/7500/10000/12500/15000/17500/20000";
	/// <summary>
	/// Each upgrade price list is a slash-separated string that LoadUpgrade hands unparsed to
	/// UpgradeItem.LoadData. Truck and pickup use identical values.
	/// </summary>
	string suvPrices = "3000/6000/9000/12000/15000/20000/25000/30000/50000/75000";
	string truckPrices = "5000/7500/10000/15000/17500/25000/35000/50000/75000/90000";
	string pickupPrices = "5000/7500/10000/15000/17500/25000/35000/50000/75000/90000";
	string busPrices = "6000/9000/12000/15000/20000/25000/30000/50000/75000/100000";
	string tankPrices = "7500/10000/15000/17500/25000/35000/50000/75000/90000/120000";
	/// <summary>
	/// LoadData parses this string and stageCosts into vCosts and sCosts. Entry 0 is the SUV cost
	/// (or the Snow cost), since Car and Mountain have no price.
	/// </summary>
	string vehicleCosts = "25000/50000/75000/100000/150000";
	string stageCosts = "20000/40000/65000/90000/150000";

	int[] decidedPrices = new int[0];

	public StoreItem[] stageItems = new StoreItem[5];
	public StoreItem[] carItems = new StoreItem[5];
	public UpgradeItem[] upgradeItems = new UpgradeItem[4];

	public GameObject[] theCars = new GameObject[6];
	public string[] theStages = new string[6];

	/// <summary>
	/// Must hold at least four entries before GetCar runs, because TuneCar reads slots 0 to 3 as
	/// the engine, tyre, suspension and air-control levels.
	/// </summary>
	[HideInInspector]
	public int[] levels = new int[0];

	int curCost;
	public int coins;
	public UILabel coinLabel;
	public ConfirmPurchase confirmPurchase;

	public SocialController socManager;
	bool showAds = true;

	public GameObject getMoreCoins;

	public GameObject rateWindow;
	[HideInInspector]
	public bool canRate;
	/// <summary>
	/// Counts seconds in Update and is saved under "Rate". The rate window opens only after the
	/// timer passes 3000 and canRate is set.
	/// </summary>
	public float rateTimer = 3000;

	static string coinPref = "Coins";
	static string adPref = "HideAds";

	int[] vCosts = new int[5];
	int[] sCosts = new int[5];

	void Awake()
	{
		// Keeps the coin, ownership and timer state alive into the stage scene that LoadStage
		// opens.
		DontDestroyOnLoad(gameObject);
	}

	void Start()
	{
		music = GetComponent<MusicController>();
		// Each centered list item becomes the current selection. Until the first event fires,
		// selectedCar and selectedStage are null.
		stageSelect.onCenter += GetStage;
		carSelect.onCenter += GetCar;
		LoadData();
	}

	public void OpenMenu()
	{
		// Saves the timer before LoadData reads "Rate" back, so time counted in Update survives
		// the reload.
		PlayerPrefs.SetFloat("Rate", rateTimer);
		Time.timeScale = 1f;

		if (showAds)
		socManager.ShowAd();

		music.SwitchToMenu();
		LoadData();
		menuPanel.SetActive(true);

		// Once the timer exceeds 3000 the window opens, and DoRate resets the timer to 0 and
		// clears canRate, so the window stays closed until both conditions hold again.
		if (canRate && rateTimer > 3000)
		{
			DoRate();
		}
	}

	void DoRate()
	{
		rateWindow.SetActive(true);
		rateTimer = 0;
		canRate = false;
		PlayerPrefs.SetFloat("Rate", rateTimer);
	}

	public void CloseMenu()
	{
		menuPanel.SetActive(false);
		PlayerPrefs.SetFloat("Rate", rateTimer);
	}

	/// <summary>
	/// Maps the centered item's name to a slot in theCars, writes the upgrade levels into that
	/// object's CarControl and returns it. An unknown name returns null and tunes nothing.
	/// </summary>
	public GameObject GetCar()
	{
		music.SwitchToGame();
		if (selectedCar.name == "Car")
		{
			TuneCar(theCars[0]);
			return theCars[0];
		} else if (selectedCar.name == "SUV")
		{
			TuneCar(theCars[1]);
			return theCars[1];
		} else if (selectedCar.name == "Truck")
		{
			TuneCar(theCars[2]);
			return theCars[2];
		} else if (selectedCar.name == "PickUp")
		{
			TuneCar(theCars[3]);
			return theCars[3];
		} else if (selectedCar.name == "School Bus")
		{
			TuneCar(theCars[4]);
			return theCars[4];
		} else if (selectedCar.name == "Tank")
		{
			TuneCar(theCars[5]);
			return theCars[5];
		}
		return null;
	}

	void TuneCar(GameObject obj)
	{
		CarControl objControl = obj.GetComponent<CarControl>();
		objControl.engineLevel = levels[0];
		objControl.tyreLevel = levels[1];
		objControl.suspensionLevel = levels[2];
		objControl.airControlLevel = levels[3];
	}

	void GetStage(GameObject obj)
	{
		selectedStage = obj;
	}

	void GetCar(GameObject obj)
	{
		selectedCar = obj;
	}

	public void GoToUpgrade()
	{
		// An owned stage opens the upgrade panel. Otherwise the player gets a purchase
		// confirmation if the coins cover the cost, or else the get-more-coins window.
		if (stageUnlocked())
		{
			upgradePanel.SetActive(true);
			carPanel.SetActive(false);
			stagePanel.SetActive(false);
			LoadUpgrade();
		} else
		{
			// The curCost shown to confirmPurchase is set by CanAffordStage only when it returns true.
			if (CanAffordStage())
			{
				confirmPurchase.Open(selectedStage.name, "Are you sure you want to purchase this stage for " + curCost, curCost, coins);
			} else
			{
				InitializeIAP();
			}
		}


	}

	public void LoadUpgrade()
	{
		// An unknown car name leaves prices empty, and the empty string is still passed to each
		// upgrade item.
		string prices = string.Empty;

		if (selectedCar.name == "Car")
		{
			prices = carPrices;
		} else if (selectedCar.name == "SUV")
		{
			prices = suvPrices;
		} else if (selectedCar.name == "Truck")
		{
			prices = truckPrices;
		} else if (selectedCar.name == "PickUp")
		{
			prices = pickupPrices;
		} else if (selectedCar.name == "School Bus")
		{
			prices = busPrices;
		} else if (selectedCar.name == "Tank")
		{
			prices = tankPrices;
		}

		for (int i = 0; i < upgradeItems.Length; i++)
		{

			upgradeItems[i].LoadData(selectedCar.name, prices, coins);
		}
	}

	public void GoToCar()
	{
		upgradePanel.SetActive(false);
		carPanel.SetActive(true);
		stagePanel.SetActive(false);
	}
	public void GoToStage()
	{

		// Works like GoToUpgrade: an owned car moves on to the stage panel, and a locked car leads
		// to a purchase confirmation or the coin window.
		if (carUnlocked())
		{
			upgradePanel.SetActive(false);
			carPanel.SetActive(false);
			stagePanel.SetActive(true);
		}
		else
		{
			print ("Stee");
			if (CanAfford())
			{
				confirmPurchase.Open(selectedCar.name, "Are you sure you want to purchase this vehicle for " + curCost, curCost, coins);
			} else
			{
				InitializeIAP();
			}


		}


	}

	bool carUnlocked()
	{
		if (selectedCar.name == "Car")
		{
			return hasVehicle[0];
		} else if (selectedCar.name == "SUV")
		{
			return hasVehicle[1];
		} else if (selectedCar.name == "Truck")
		{
			return hasVehicle[2];
		} else if (selectedCar.name == "PickUp")
		{
			return hasVehicle[3];
		} else if (selectedCar.name == "School Bus")
		{
			return hasVehicle[4];
		} else if (selectedCar.name == "Tank")
		{
			return hasVehicle[5];
		}

		// Any name not listed counts as locked.
		return false;
	}

	bool stageUnlocked()
	{
		if (selectedStage.name == "Mountain")
		{
			return hasStage[0];
		} else if (selectedStage.name == "Snow")
		{
			return hasStage[1];
		} else if (selectedStage.name == "Park")
		{
			return hasStage[2];
		} else if (selectedStage.name == "City")
		{
			return hasStage[3];
		} else if (selectedStage.name == "Moon")
		{
			return hasStage[4];
		} else if (selectedStage.name == "Mars")
		{
			return hasStage[5];
		}

		return false;
	}

	/// <summary>
	/// Coins must exceed the cost: with 25000 coins, the SUV (vCosts[0] = 25000) is refused.
	/// curCost changes only on success. Car has no branch, so it returns false.
	/// </summary>
	bool CanAfford()
	{

		if (selectedCar.name == "SUV")
		{
			if (coins > vCosts[0])
			{
				curCost = vCosts[0];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedCar.name == "Truck")
		{
			if (coins > vCosts[1])
			{
				curCost = vCosts[1];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedCar.name == "PickUp")
		{
			if (coins > vCosts[2])
			{
				curCost = vCosts[2];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedCar.name == "School Bus")
		{
			if (coins > vCosts[3])
			{
				curCost = vCosts[3];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedCar.name == "Tank")
		{
			if (coins > vCosts[4])
			{
				curCost = vCosts[4];
				return true;
			} else
			{
				return false;
			}
		}

		return false;
	}

	/// <summary>
	/// Uses the same strict comparison over sCosts, starting with Snow at index 0. Mountain has no
	/// branch, so it returns false.
	/// </summary>
	bool CanAffordStage()
	{
		if (selectedStage.name == "Snow")
		{
			if (coins > sCosts[0])
			{
				curCost = sCosts[0];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedStage.name == "Park")
		{
			if (coins > sCosts[1])
			{
				curCost = sCosts[1];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedStage.name == "City")
		{
			if (coins > sCosts[2])
			{
				curCost = sCosts[2];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedStage.name == "Moon")
		{
			if (coins > sCosts[3])
			{
				curCost = sCosts[3];
				return true;
			} else
			{
				return false;
			}
		} else if (selectedStage.name == "Mars")
		{
			if (coins > sCosts[4])
			{
				curCost = sCosts[4];
				return true;
			} else
			{
				return false;
			}
		}

		return false;
	}

	/// <summary>
	/// Takes the balance left after the purchase from the caller rather than subtracting here. It
	/// marks the named item owned, saves the coins and both arrays, then refreshes the store items.
	/// A name with no branch only updates the coins.
	/// </summary>
	public void ConfirmPurchase(string item, int remainingCash)
	{
		coins = remainingCash;
		if (item == "SUV")
		{
			hasVehicle[1] = true;
		} else if (item == "Truck")
		{
			hasVehicle[2] = true;
		} else if (item == "PickUp")
		{
			hasVehicle[3] = true;
		} else if (item == "School Bus")
		{
			hasVehicle[4] = true;
		} else if (item == "Tank")
		{
			hasVehicle[5] = true;
		} else if (item == "Snow")
		{
			hasStage[1] = true;
		} else if (item == "Park")
		{
			hasStage[2] = true;
		} else if (item == "City")
		{
			hasStage[3] = true;
		} else if (item == "Moon")
		{
			hasStage[4] = true;
		} else if (item == "Mars")
		{
			hasStage[5] = true;
		}

		PlayerPrefs.SetInt(coinPref, coins);

		PlayerPrefsX.SetBoolArray("HasVehicle", hasVehicle);
		PlayerPrefsX.SetBoolArray("HasStage", hasStage);

		Unlock();
	}

	/// <summary>
	/// Slot i maps to store item i - 1, since slot 0 (Car or Mountain) has no store item. For
	/// example, hasStage[3] (City) unlocks stageItems[2]. Items are only ever unlocked here, never
	/// relocked.
	/// </summary>
	void Unlock()
	{
		for (int i = 1; i < hasStage.Length; i++)
		{
			if (hasStage[i])
			{
				stageItems[i - 1].Unlock();
			}

		}
		
		for (int i = 1; i < hasVehicle.Length; i++)
		{
			if (hasVehicle[i])
			{
				carItems[i - 1].Unlock();
			}
		}
	}

	void Update()
	{
		// Redraws the coin label every frame, and the timer gains the seconds that have passed.
		coinLabel.text = coins.ToString();
		rateTimer += 1 * Time.deltaTime;
	}

	void LoadData()
	{
		// A missing key yields GetInt's default of 0 coins.
		coins = PlayerPrefs.GetInt(coinPref);

		if (PlayerPrefs.HasKey("Rate"))
		{
			rateTimer = PlayerPrefs.GetFloat("Rate");
		} else
		{
			rateTimer = 3000;
		}

		// Any stored value above zero hides ads; an absent or zero value shows them.
		if (PlayerPrefs.HasKey(adPref))
		{
			if (PlayerPrefs.GetInt(adPref) > 0)
			{
				showAds = false;
			} else
			{
				showAds = true;
			}

		} else
		{
			showAds = true;
		}

		// Saved arrays replace the inspector defaults only when they exist and are non-empty.
		if (PlayerPrefsX.GetBoolArray("HasVehicle") != null
		    && PlayerPrefsX.GetBoolArray("HasVehicle").Length > 0)
		{
			hasVehicle = PlayerPrefsX.GetBoolArray("HasVehicle");
		}

		if  (PlayerPrefsX.GetBoolArray("HasStage") != null
		     && PlayerPrefsX.GetBoolArray("HasStage").Length > 0)
		{
			hasStage = PlayerPrefsX.GetBoolArray("HasStage");
		}

		// Costs are parsed again on every load. For example, "20000/40000/..." gives sCosts[0] =
		// 20000 for Snow.
		string[] sArrayVeh = vehicleCosts.Split(new string[]{"/"}, StringSplitOptions.RemoveEmptyEntries);
		vCosts = new int[sArrayVeh.Length];
		for (int i = 0; i < sArrayVeh.Length; i++)
		{
			vCosts[i] = int.Parse(sArrayVeh[i]);
		}

		string[] sArrayStg = stageCosts.Split(new string[]{"/"}, StringSplitOptions.RemoveEmptyEntries);
		sCosts = new int[sArrayStg.Length];
		for (int i = 0; i < sArrayStg.Length; i++)
		{
			sCosts[i] = int.Parse(sArrayStg[i]);
		}

		Unlock();
	}

	void LoadStage()
	{
		CloseMenu();
		// The selected item's name is used as the scene name.
		Application.LoadLevel(selectedStage.name);
	}

	public void UpdateCoin(int newCoin)
	{
		coins = newCoin;
		// Saves the new balance at once, so a later LoadData reads it back.
		PlayerPrefs.SetInt(coinPref, coins);
	}

	public void InitializeIAP()
	{
		getMoreCoins.SetActive(true);
	}

	public void GoToStore()
	{
		Application.OpenURL("market://details?id=com.example.hillracer");

	}

	public void CloseRate()
	{
		rateWindow.SetActive(false);
	}
}
