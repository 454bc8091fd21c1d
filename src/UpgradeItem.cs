using UnityEngine;
using System.Collections;

/// <summary>
/// One upgrade slot in the garage menu. Each slot keeps all four levels of the current vehicle, but
/// only the entry picked by upgradeType is shown.
/// </summary>
public class UpgradeItem : MonoBehaviour {

    public enum itemType
    {
        engine,
        tyre,
        suspension,
        airControl
    }

    public itemType upgradeType;

    public UILabel levelLabel;
    public UILabel priceLabel;
    public GameObject buyButton;

    /// <summary>
    /// Indices follow the enum order: 0 engine, 1 tyre, 2 suspension, 3 air control. Levels are
    /// 1-based and run from 1 to 10.
    /// </summary>
    public int[] levels = new int[4];
    private int[] mainPrices = new int[4];
    private int[] allPrices = new int[0];

    private int curPrice;

    private string priceList;
    private string vehicleName;

    private int coins;

    /// <summary>
    /// Each PlayerPrefs key is the vehicle name plus one of these suffixes. For example, "Car1" +
    /// "Engine" gives "Car1Engine". Air control is saved under "4WD".
    /// </summary>
    private string enginePref = "Engine";
    private string tyrePref = "Tyre";
    private string susPref = "Suspension";
    private string airPref = "4WD";

    //Script Reference
    public MenuManager menuManager;
    public ConfirmPurchase confirmPurchase;

    // Use this for initialization
    void Start()
    {
        if (menuManager == null) menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void IncEngine()
    {
        // The lookup is repeated here so the button still works if it is pressed before Start has
        // run.
        if (menuManager == null) menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;

        // Coins are read fresh from MenuManager because the copy stored by LoadData can be out of
        // date. Having exactly the price is enough to buy.
        coins = menuManager.coins;

        if (coins >= mainPrices[0])
        {
            confirmPurchase.OpenUpgrade(vehicleName + enginePref, "Upgrading engine will increase your speed.", mainPrices[0], coins, this, levels[0]);
        }
        else
        {
            menuManager.InitializeIAP();
        }
    }

    public void IncTyre()
    {
        if (menuManager == null) menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;

        coins = menuManager.coins;

        if (coins >= mainPrices[1])
        {
            confirmPurchase.OpenUpgrade(vehicleName + tyrePref, "Upgrading tyre will increase your friction.", mainPrices[1], coins, this, levels[1]);
        }
        else
        {
            menuManager.InitializeIAP();
        }
    }

    public void IncSus()
    {
        if (menuManager == null) menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;

        coins = menuManager.coins;

        if (coins >= mainPrices[2])
        {
            confirmPurchase.OpenUpgrade(vehicleName + susPref, "Upgrading suspension will increase your tyre rigidity.", mainPrices[2], coins, this, levels[2]);
        }
        else
        {
            menuManager.InitializeIAP();
        }
    }

    public void IncAir()
    {
        print("Air");
        if (menuManager == null) menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;

        coins = menuManager.coins;

        if (coins >= mainPrices[3])
        {
            confirmPurchase.OpenUpgrade(vehicleName + airPref, "Upgrading 4WD will increase your mid-air control.", mainPrices[3], coins, this, levels[3]);
        }
        else
        {
            menuManager.InitializeIAP();
        }
    }

    /// <summary>
    /// This must run before Reload or UpdateDisplay, since they use the name and price list stored
    /// here.
    /// </summary>
    public void LoadData(string carName, string prices, int money)
    {
        vehicleName = carName;
        priceList = prices;
        coins = money;

        //Load All Prices and parse prices into array
        string[] str = priceList.Split(new string[] { "/" }, System.StringSplitOptions.RemoveEmptyEntries);
        allPrices = new int[str.Length];

        for (int i = 0; i < str.Length; i++)
        {
            allPrices[i] = int.Parse(str[i]);
        }

        //Load the player preferences for this vehicle configuration
        if (PlayerPrefs.GetInt(vehicleName + enginePref) > 0)
        {
            levels[0] = PlayerPrefs.GetInt(vehicleName + enginePref);
        }
        //If the level is unassigned, default to level 1
        else
        {
            levels[0] = 1;
        }

        //Load the player preferences for this vehicle configuration
        if (PlayerPrefs.GetInt(vehicleName + tyrePref) > 0)
        {
            levels[1] = PlayerPrefs.GetInt(vehicleName + tyrePref);
        }
        //If the level is unassigned, default to level 1
        else
        {
            levels[1] = 1;
        }

        //Load the player preferences for this vehicle configuration
        if (PlayerPrefs.GetInt(vehicleName + susPref) > 0)
        {
            levels[2] = PlayerPrefs.GetInt(vehicleName + susPref);
        }
        //If the level is unassigned, default to level 1
        else
        {
            levels[2] = 1;
        }

        //Load the player preferences for this vehicle configuration
        if (PlayerPrefs.GetInt(vehicleName + airPref) > 0)
        {
            levels[3] = PlayerPrefs.GetInt(vehicleName + airPref);
        }
        //If the level is unassigned, default to level 1
        else
        {
            levels[3] = 1;
        }

        //Feed the MenuManager this data so that the player can edit it
        FeedManager();

        //Update the UI to reflect the current upgrade levels
        UpdateDisplay();
    }

    void FeedManager()
    {
        // A new array is made, so later changes to levels do not reach MenuManager until
        // FeedManager runs again.
        menuManager.levels = new int[levels.Length];

        for (int i = 0; i < levels.Length; i++)
        {
            menuManager.levels[i] = levels[i];
        }
    }

    public void Reload()
    {
        LoadData(vehicleName, priceList, coins);
    }

    public void UpdateDisplay()
    {
        //Fill In the Prices
        mainPrices = new int[levels.Length];

        for (int i = 0; i < levels.Length; i++)
        {
            // The price is the entry at index level-1. The list needs at least as many entries as
            // the highest saved level, or this line throws.
            mainPrices[i] = allPrices[levels[i]-1];
        }

        //Update the display based on the type of upgrade item
        if(upgradeType == itemType.engine)
        {
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[0].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[0] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[0].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }
        else if (upgradeType == itemType.tyre)
        {
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[1].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[1] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[1].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }
        else if (upgradeType == itemType.suspension)
        {
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[2].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[2] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[2].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }
        else if (upgradeType == itemType.airControl)
        {
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[3].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[3] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[3].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }

        // The confirm dialog is closed after every redraw, including the one that follows a
        // purchase.
        confirmPurchase.Close();
    }

    //Saves the current stats to Player Prefs
    public void SaveData()
    {
        PlayerPrefs.SetInt(vehicleName + enginePref, levels[0]);
        PlayerPrefs.SetInt(vehicleName + tyrePref, levels[1]);
        PlayerPrefs.SetInt(vehicleName + susPref, levels[2]);
        PlayerPrefs.SetInt(vehicleName + airPref, levels[3]);
    }

    //Confirms the upgrade and finally increases the level
    public void ConfirmUpgrade(string item, int level)
    {
        // The clamp keeps the saved level inside 1..10, so the index level-1 used in UpdateDisplay
        // stays at 0 or above.
        level = Mathf.Clamp(level, 1, 10);

        StartCoroutine(ApplyUpgrade(item, level));
    }

    IEnumerator ApplyUpgrade(string item, int level)
    {
        //Check what kind of Upgrade the user paid for, and increment the appropriate type
        if (item == vehicleName + enginePref)
        {
            levels[0]++;
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[0].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[0] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[0].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }
        else if (item == vehicleName + tyrePref)
        {
            levels[1]++;
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[1].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[1] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[1].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }
        else if (item == vehicleName + susPref)
        {
            levels[2]++;
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[2].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[2] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[2].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }
        else if (item == vehicleName + airPref)
        {
            levels[3]++;
            //Update the 0 to 10 levels
            levelLabel.text = "LEVEL " + levels[3].ToString() + " / 10";

            //If the level is still upgradable
            if (levels[3] < 10)
            {
                //Update the price and enable the button
                priceLabel.text = mainPrices[3].ToString();
                buyButton.SetActive(true);
            }
            else
            {
                //Disable the Upgrade button
                buyButton.SetActive(false);
            }
        }

        // The caller's level is saved, not the incremented entry. Reload reads the prefs back, so
        // this value replaces levels[n].
        PlayerPrefs.SetInt(item, level);

        // The wait lets the incremented label stay on screen before Reload overwrites the levels
        // from the prefs and closes the dialog.
        yield return new WaitForSeconds(1);

        // Reload reuses the name, price list and coins stored by the last LoadData call.
        Reload();
    }
}
