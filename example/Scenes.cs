// The scenes that the editor would hold, built in code: their objects, components and Inspector values. There is no art; sounds are named clips.
using System.Collections.Generic;
using UnityEngine;

public static class Scenes
{
	public static readonly string[] Cars = { "Car", "SUV", "Truck", "PickUp", "School Bus", "Tank" };
	public static readonly string[] Stages = { "Mountain", "Snow", "Park", "City", "Moon", "Mars" };
	static readonly HashSet<GroundControl> touched = new HashSet<GroundControl>();

	public static void Register ()
	{
		Host.Scenes["MainMenu"] = BuildMenu;
		foreach (string stage in Stages)
			Host.Scenes[stage] = BuildStage;
		Host.Physics = Touch;
	}

	// Unity's 2D physics, the plainest way: a ground piece is touched once, when the car's x reaches it.
	static void Touch ()
	{
		CarControl car = Object.FindObjectOfType(typeof(CarControl)) as CarControl;
		if (car == null) return;
		foreach (GroundControl ground in Object.FindObjectsOfType(typeof(GroundControl)))
			if (car.transform.position.x >= ground.transform.parent.position.x && touched.Add(ground))
				ground.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(car.GetComponent<Collider2D>()));
	}

	static GameObject Make (string name, GameObject parent, float x = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, 0, 0);
		return go;
	}

	static UILabel Label (string name, GameObject parent, string text = "")
	{
		UILabel label = Make(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Button (string name, GameObject parent, GameObject target, string functionName)
	{
		GameObject button = Make(name, parent);
		UIButtonMessage message = button.AddComponent<UIButtonMessage>();
		message.target = target;
		message.functionName = functionName;
		return button;
	}

	static void Hide (params GameObject[] objects)
	{
		foreach (GameObject go in objects) go.SetActive(false);
	}

	// A scroll view whose items sit side by side; every item but the first is locked behind its price.
	static UICenterOnChild Select (string name, GameObject parent, string[] items, string costs, StoreItem[] storeItems)
	{
		GameObject view = Make(name, parent);
		view.AddComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
		view.AddComponent<UIScrollView>().canMoveVertically = false;
		view.AddComponent<SpringPanel>().enabled = false;
		string[] prices = costs.Split('/');
		for (int i = 0; i < items.Length; i++)
		{
			GameObject item = Make(items[i], view, i * 300);
			item.AddComponent<UILabel>().text = items[i];
			UICenterOnClick click = item.AddComponent<UICenterOnClick>();
			if (i == 0)
			{
				click.centerOnStart = true;
				click.scrollView = view;
				continue;
			}
			storeItems[i - 1] = item.AddComponent<StoreItem>();
			storeItems[i - 1].lockObject = Label(items[i] + " Lock", item, prices[i - 1]).gameObject;
		}
		return view.AddComponent<UICenterOnChild>();
	}

	// Only the first load makes the kept menu; later loads find it surviving.
	static void BuildMenu ()
	{
		if (Object.FindObjectOfType(typeof(MenuManager)) == null)
			BuildMenuManager();
		new GameObject("InitGame").AddComponent<InitGame>();
	}

	static void BuildMenuManager ()
	{
		GameObject root = new GameObject("MenuManager");
		MenuManager menu = root.AddComponent<MenuManager>();
		menu.music = root.AddComponent<MusicController>();
		menu.music.aud = root.AddComponent<AudioSource>();
		menu.music.audioMenu = new AudioClip("menu");
		menu.music.audioGame = new AudioClip("game");
		menu.socManager = root.AddComponent<SocialController>();

		menu.menuPanel = Make("MenuPanel", root);
		menu.coinLabel = Label("MenuCoins", menu.menuPanel);
		menu.carPanel = Make("CarPanel", menu.menuPanel);
		menu.carSelect = Select("CarSelect", menu.carPanel, Cars, "25000/50000/75000/100000/150000", menu.carItems);
		Button("CarNext", menu.carPanel, root, "GoToStage");
		menu.stagePanel = Make("StagePanel", menu.menuPanel);
		menu.stageSelect = Select("StageSelect", menu.stagePanel, Stages, "20000/40000/65000/90000/150000", menu.stageItems);
		Button("StageNext", menu.stagePanel, root, "GoToUpgrade");
		Button("StageBack", menu.stagePanel, root, "GoToCar");
		menu.upgradePanel = Make("UpgradePanel", menu.menuPanel);
		Button("Play", menu.upgradePanel, root, "LoadStage");
		Button("UpgradeBack", menu.upgradePanel, root, "GoToCar");

		GameObject confirm = Make("Confirm", root);
		menu.confirmPurchase = confirm.AddComponent<ConfirmPurchase>();
		menu.confirmPurchase.menuManager = menu;
		menu.confirmPurchase.messageLabel = Label("ConfirmMessage", confirm);
		Button("Yes", confirm, confirm, "Confirm");
		Button("No", confirm, confirm, "Close");

		string[] upgrades = { "Engine", "Tyre", "Suspension", "AirControl" };
		string[] handlers = { "IncEngine", "IncTyre", "IncSus", "IncAir" };
		for (int i = 0; i < upgrades.Length; i++)
		{
			GameObject slot = Make(upgrades[i], menu.upgradePanel);
			UpgradeItem item = slot.AddComponent<UpgradeItem>();
			item.upgradeType = (UpgradeItem.itemType)i;
			item.levelLabel = Label(upgrades[i] + "Level", slot);
			item.priceLabel = Label(upgrades[i] + "Price", slot);
			item.buyButton = Button(upgrades[i] + "Buy", slot, slot, handlers[i]);
			item.menuManager = menu;
			item.confirmPurchase = menu.confirmPurchase;
			menu.upgradeItems[i] = item;
		}

		menu.getMoreCoins = Label("GetMoreCoins", root, "GET MORE COINS").gameObject;
		menu.rateWindow = Label("RateWindow", root, "ENJOYING THE GAME? RATE IT!").gameObject;
		Button("Rate", menu.rateWindow, root, "GoToStore");
		Button("Later", menu.rateWindow, root, "CloseRate");

		menu.theStages = (string[])Stages.Clone();
		menu.hasVehicle = new bool[] { true, false, false, false, false, false };
		menu.hasStage = new bool[] { true, false, false, false, false, false };
		for (int i = 0; i < Cars.Length; i++)
		{
			GameObject car = new GameObject(Cars[i]);
			car.tag = "Player";
			car.AddComponent<CarControl>();
			car.AddComponent<Collider2D>();
			menu.theCars[i] = Host.Prefab(car);
		}
		Hide(menu.menuPanel, menu.stagePanel, menu.upgradePanel, confirm, menu.getMoreCoins, menu.rateWindow);
	}

	static void BuildStage ()
	{
		GameObject manager = new GameObject("GameManager");
		manager.AddComponent<AudioSource>();
		GameManager game = manager.AddComponent<GameManager>();
		game.hudPanel = Make("HUD", null);
		game.distanceLabel = Label("Distance", game.hudPanel);
		game.coinLabel = Label("Coins", game.hudPanel);
		game.speedometer = Label("Speed", game.hudPanel).gameObject.AddComponent<Speedometer>();
		game.fuelGuageMain = Make("Fuel", game.hudPanel).AddComponent<UISprite>();
		game.gameLevelLabel = Label("Level", game.hudPanel);
		game.gameLevelLabel.gameObject.AddComponent<Animation>();

		game.gamePanel = Make("GamePanel", null);
		game.allRepeat = new RepeatButton[] { Pedal("Gas", game.gamePanel, "Accelerate"), Pedal("Brake", game.gamePanel, "Brake") };
		game.pauseButton = Button("Pause", null, manager, "PauseGame");
		game.pausePanel = Make("PausePanel", null);
		Button("Resume", game.pausePanel, manager, "ResumeGame");
		Button("Restart", game.pausePanel, manager, "RestartGame");
		Button("Quit", game.pausePanel, manager, "QuitGame");
		game.menuLevelName = "MainMenu";

		game.endCamera = Make("EndCamera", null);
		game.deathLabel = Label("EndReason", null);
		game.endDistanceLabel = Label("EndDistance", null);
		game.endCoinLabel = Label("EndCoins", null);
		ButtonBlink blink = Label("TapToContinue", null, "TAP TO CONTINUE").gameObject.AddComponent<ButtonBlink>();
		blink.label = blink.GetComponent<UILabel>();
		blink.blinkRate = 0.5f;
		game.endElements = new GameObject[] { game.deathLabel.gameObject, game.endDistanceLabel.gameObject, game.endCoinLabel.gameObject, blink.gameObject };
		GameObject camera = Make("Camera", null);
		game.cam = camera.AddComponent<CameraControl>();
		game.cam.smoothTime = 0.3f;
		game.endCapture = Make("EndCapture", camera).AddComponent<Renderer>();
		Hide(game.pausePanel, game.endCamera);
		Hide(game.endElements);

		GroundSpawner spawner = new GameObject("GroundSpawner").AddComponent<GroundSpawner>();
		spawner.easyGrounds = Grounds("Easy");
		spawner.medGrounds = Grounds("Medium");
		spawner.qHardGrounds = Grounds("QuiteHard");
		spawner.hardGrounds = Grounds("Hard");
		spawner.vHardGrounds = Grounds("VeryHard");
		spawner.numberOfPieces = new int[] { 2, 2, 2, 2, 2, 0 };
		GameObject bridge = new GameObject("Bridge");
		BridgeSet bridgeSet = bridge.AddComponent<BridgeSet>();
		bridgeSet.leftJoint = bridge.AddComponent<HingeJoint2D>();
		bridgeSet.rightJoint = bridge.AddComponent<HingeJoint2D>();
		spawner.bridge = Host.Prefab(bridge);
	}

	static RepeatButton Pedal (string name, GameObject parent, string functionName)
	{
		RepeatButton pedal = Make(name, parent).AddComponent<RepeatButton>();
		pedal.functionName = functionName;
		return pedal;
	}

	// Ground piece prefabs: a root with a Renderer, an EndPoint along x, and a child that is touched.
	static GameObject[] Grounds (string tier)
	{
		GameObject[] pieces = new GameObject[3];
		for (int i = 0; i < pieces.Length; i++)
		{
			GameObject piece = new GameObject(tier + (i + 1));
			piece.AddComponent<Renderer>();
			Make("EndPoint", piece, 20);
			GameObject ground = Make("Ground", piece);
			ground.AddComponent<GroundControl>();
			ground.AddComponent<Collider2D>();
			pieces[i] = Host.Prefab(piece);
		}
		return pieces;
	}
}
