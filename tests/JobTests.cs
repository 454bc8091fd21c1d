using UnityEngine;
using Xunit;

/// <summary>
/// One test a job of the game, as a player reaches it from the start.
/// </summary>
public class JobTests : Play
{
	[Fact]
	public void OpeningTheMenuPlaysItsMusicShowsAnAdAndEscapeQuits ()
	{
		MusicController music = Find<MusicController>();
		Assert.True(Shows("CarPanel"));
		Assert.Equal("menu", music.aud.clip.name);
		Assert.True(music.aud.isPlaying);
		Assert.Contains("An ad would show here", output.ToString());
		Assert.Equal("0", Text("MenuCoins"));
		Do("key escape");
		Assert.True(Host.HasQuit);
	}

	[Fact]
	public void ClickingAnItemCentresItAndSelectsIt ()
	{
		Do("click SUV", "wait 2");
		// The click springs the CarSelect list until SUV sits centred, at x -300 to one decimal
		// after two seconds.
		Assert.Equal(-300f, Program.Find("CarSelect").transform.localPosition.x, 1);
		Do("click CarNext");
		// A new player has 0 coins, so going on with the locked SUV asks for more coins instead of
		// reaching the stages.
		Assert.True(Shows("GetMoreCoins"));
		Assert.False(Shows("StagePanel"));
	}

	[Fact]
	public void BuyingAVehiclePaysUnlocksAndGoesOnWithItsOwnPrices ()
	{
		// Race(1) adds one picked-up coin to the 25000 reward, so 25001 pays the SUV's 25000 and
		// leaves 1; MenuManagerRules shows 25000 alone is not enough.
		Race(1);
		Do("click UpgradeBack", "click SUV", "wait 1", "click CarNext");
		Assert.Equal("Are you sure you want to purchase this vehicle for 25000", Text("ConfirmMessage"));
		Do("click Yes");
		Assert.Equal("1", Text("MenuCoins"));
		Assert.False(Shows("SUV Lock"));
		Assert.Equal(new[] { true, true, false, false, false, false }, PlayerPrefsX.GetBoolArray("HasVehicle"));
		Do("click CarNext", "click StageNext");
		// Prices now follow the SUV: its engine costs 3000 where the first car's cost 500 in the
		// upgrade test below.
		Assert.Equal("3000", Text("EnginePrice"));
	}

	[Fact]
	public void BuyingAStagePaysUnlocksAndGoesOnToTheUpgrades ()
	{
		Race();
		// Snow is picked in the stage list, then bought: 25000 - 20000 leaves 5000.
		Do("click UpgradeBack", "click CarNext", "click Snow", "wait 1", "click StageNext");
		Assert.Equal("Are you sure you want to purchase this stage for 20000", Text("ConfirmMessage"));
		Do("click Yes");
		Assert.Equal("5000", Text("MenuCoins"));
		Assert.False(Shows("Snow Lock"));
		Do("click StageNext");
		Assert.True(Shows("UpgradePanel"));
	}

	[Fact]
	public void AnUpgradePaysRaisesSavesAndReachesTheCar ()
	{
		Race();
		// Race leaves the player on the upgrade panel with 25000; the first engine level costs
		// 500, so 24500 remain and the next price shows 1000.
		Do("click EngineBuy");
		Assert.Equal("Upgrading engine will increase your speed.", Text("ConfirmMessage"));
		Do("click Yes", "wait 1.1");
		Assert.Equal("LEVEL 2 / 10", Text("EngineLevel"));
		Assert.Equal("1000", Text("EnginePrice"));
		Assert.Equal("24500", Text("MenuCoins"));
		Assert.Equal(2, PlayerPrefs.GetInt("CarEngine"));
		Do("click UpgradeBack");
		Assert.True(Shows("CarPanel"));
		Do("click CarNext", "click StageNext", "click Play");
		Assert.Equal(2, Find<CarControl>().engineLevel);
	}

	[Fact]
	public void PlayLoadsTheStageAndThePedalsDriveTheCar ()
	{
		Do("click CarNext", "click StageNext", "click Play");
		Assert.Equal("Mountain", Application.loadedLevelName);
		Assert.Equal("game", Find<MusicController>().aud.clip.name);
		CarControl car = Find<CarControl>();
		Do("hold Gas", "wait 2");
		// Two seconds of gas from x 0 put the car 20 to 30 units along, with the camera trailing
		// between 10 and the car.
		Assert.InRange(car.transform.position.x, 20, 30);
		Assert.InRange(Program.Find("Camera").transform.position.x, 10, car.transform.position.x);
		Assert.Equal("43 KM/H", Text("Speed"));
	}

	[Fact]
	public void TheHudShowsDistanceThatNeverFallsCoinsAndFuel ()
	{
		Do("click CarNext", "click StageNext", "click Play", "hold Gas", "wait 5", "release Gas", "wait 0.1");
		CarControl car = Find<CarControl>();
		// The HUD distance is x times 1.3 rounded down, so x 100 gives 130m; level 1 asks for
		// 400m.
		int distance = Mathf.FloorToInt(car.transform.position.x * 1.3f);
		Assert.Equal(distance + "m out of 400m  (BEST: " + distance + "m )", Text("Distance"));
		Assert.Equal("0", Text("Coins"));
		Assert.Equal(car.petrolValue / 100, Program.Find("Fuel").GetComponent<UISprite>().fillAmount, 4);
		Do("hold Brake", "wait 2");
		// Braking backwards lowers x, but the label keeps the furthest distance reached.
		Assert.StartsWith(distance + "m out of 400m", Text("Distance"));
	}

	[Fact]
	public void GroundIsLaidAheadAsTheCarTouchesTheNewestPiece ()
	{
		Do("click CarNext", "click StageNext", "click Play", "wait 0.1");
		Assert.Equal(2, Pieces().Length);
		Do("hold Gas", "wait 4");
		Assert.Equal(3, Pieces().Length);
		BridgeSet bridge = Find<BridgeSet>();
		// The joints hang from points 3.65 left and 4.5569 right of the bridge's position, checked
		// to three decimals.
		Assert.Equal(bridge.transform.position.x - 3.65f, bridge.leftJoint.connectedAnchor.x, 3);
		Assert.Equal(bridge.transform.position.x + 4.5569f, bridge.rightJoint.connectedAnchor.x, 3);
	}

	[Fact]
	public void ReachingTheGoalCompletesTheLevelAndPaysTheReward ()
	{
		// 27 seconds of gas pass level 1's 400m; six seconds later level 2 and the 25000 reward
		// are saved and the goal doubles to 800m.
		Do("click CarNext", "click StageNext", "click Play", "hold Gas", "wait 27");
		Assert.Equal("LEVEL 1 COMPLETED", Text("Level"));
		Do("wait 6");
		Assert.Equal(2, PlayerPrefs.GetInt("MountainLevel"));
		Assert.Equal(25000, PlayerPrefs.GetInt("Coins"));
		Assert.Equal("25000", Text("Coins"));
		Assert.Equal("LEVEL 2 : REACH 800m", Text("Level"));
	}

	[Fact]
	public void PauseFreezesResumeGoesOnRestartAndQuit ()
	{
		Do("click CarNext", "click StageNext", "click Play", "hold Gas", "wait 1", "click Pause");
		CarControl car = Find<CarControl>();
		float x = car.transform.position.x;
		Do("wait 5");
		Assert.Equal(x, car.transform.position.x);
		Assert.True(Find<GameManager>().gameLevelLabel.enabled);
		Assert.True(Shows("PausePanel"));
		Assert.False(Shows("Gas"));
		Do("click Resume", "wait 1");
		Assert.True(car.transform.position.x > x);
		Do("click Pause", "click Restart");
		// Restart builds a fresh car at x 0 and puts Time.timeScale back to 1 after the pause.
		Assert.Equal(0, Find<CarControl>().transform.position.x);
		Assert.Equal(1f, Time.timeScale);
		Do("click Pause", "click Quit");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void ACoinPickedUpInARaceCountsOnTheHud ()
	{
		Do("click CarNext", "click StageNext", "click Play");
		Program.Find("GameManager").SendMessage("AddCoin", 5);
		Do("wait 0.1");
		Assert.Equal("5", Text("Coins"));
	}

	[Fact]
	public void OutOfFuelShowsTheEndScreenSavesAndGoesBackOnARightTap ()
	{
		// 40.2 seconds of gas pass level 1 and then empty the tank short of level 2's 800m; only
		// the reason shows until 1.5 seconds later.
		Do("click CarNext", "click StageNext", "click Play", "hold Gas", "wait 40.2");
		GameManager game = Find<GameManager>();
		Assert.Equal("OUT OF FUEL", Text("EndReason"));
		Assert.False(Shows("EndCoins"));
		Assert.False(Shows("Distance"));
		Do("wait 1.5");
		Assert.Equal(game.curDistance + "m out of 800m", Text("EndDistance"));
		Assert.Equal("+25000 COINS", Text("EndCoins"));
		Assert.Equal(game.curDistance, PlayerPrefs.GetInt("BestDistance"));
		Assert.Equal(25000, PlayerPrefs.GetInt("Coins"));
		UILabel tap = Program.Find("TapToContinue").GetComponent<UILabel>();
		float alpha = tap.color.a;
		Do("wait 0.6");
		Assert.NotEqual(alpha, tap.color.a);
		// The stub screen is 800 wide: a tap at x 100, on the left, reloads Mountain, and one at x
		// 700, on the right, returns to MainMenu.
		Do("tap 100");
		Assert.Equal("Mountain", Application.loadedLevelName);
		Do("tap 700");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void AfterARaceTheRateWindowOpensTheStoreOrWaits ()
	{
		Race();
		// Rate hands the store link to the stub's OpenURL, which only logs it to the captured
		// output.
		Assert.True(Shows("RateWindow"));
		Do("click Rate");
		Assert.Contains("Open URL: market://details?id=com.example.hillracer", output.ToString());
		Do("click Later");
		Assert.False(Shows("RateWindow"));
		Do("click Play", "click Pause", "click Quit");
		Assert.False(Shows("RateWindow"));
	}

	[Fact]
	public void ProgressLastsToTheNextRunOfTheProgram ()
	{
		Race();
		int best = PlayerPrefs.GetInt("BestDistance");
		Do("click UpgradeBack", "click CarNext", "click Snow", "wait 1", "click StageNext", "click Yes");
		Do("click StageNext", "click EngineBuy", "click Yes", "wait 1.1");
		// A new run resets the host but keeps the PlayerPrefs file, so 25000 - 20000 for Snow -
		// 500 for the engine shows 4500.
		Start();
		Assert.Equal("4500", Text("MenuCoins"));
		Do("click CarNext");
		Assert.False(Shows("Snow Lock"));
		Assert.True(Shows("Park Lock"));
		Do("click StageNext");
		Assert.Equal("LEVEL 2 / 10", Text("EngineLevel"));
		Do("click Play");
		Assert.Equal("LEVEL 2 : REACH 800m", Text("Level"));
		Assert.EndsWith("(BEST: " + best + "m )", Text("Distance"));
	}
}
