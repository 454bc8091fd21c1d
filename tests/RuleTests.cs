/*
 * Checks single rules of the game grouped by script, each test starting, like the job tests, from
 * empty PlayerPrefs on the main menu. Several set a PlayerPrefs value directly before reaching the
 * screen that reads it, to skip progress the player would otherwise earn.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules and branches that the jobs rest on, grouped by the script that holds them.
/// </summary>
public class MenuManagerRules : Play
{
	[Fact]
	public void CoinsEqualToTheCostAreNotEnough ()
	{
		// Race leaves exactly 25000 and the SUV costs 25000, so an equal balance still shows
		// GetMoreCoins.
		Race();
		Do("click UpgradeBack", "click SUV", "wait 1", "click CarNext");
		Assert.True(Shows("GetMoreCoins"));
		Assert.False(Shows("Confirm"));
	}

	[Fact]
	public void TheHideAdsPreferenceStopsTheAd ()
	{
		PlayerPrefs.SetInt("HideAds", 1);
		// Clearing drops the ad line printed by the constructor's Start, so only the second run is
		// checked.
		output.GetStringBuilder().Clear();
		Start();
		Assert.True(Shows("CarPanel"));
		Assert.DoesNotContain("An ad would show here", output.ToString());
	}
}

public class UpgradeItemRules : Play
{
	[Fact]
	public void LevelNCostsEntryNMinusOneAndTheExactPriceIsEnough ()
	{
		Race();
		Do("click UpgradeBack", "click CarNext", "click Snow", "wait 1", "click StageNext", "click Yes");
		// After Snow 5000 coins remain; engine level 5 shows a price of 5000, that exact amount
		// buys level 6 and nothing is left for the tyre.
		PlayerPrefs.SetInt("CarEngine", 5);
		Do("click StageNext");
		Assert.Equal("5000", Text("EnginePrice"));
		Do("click EngineBuy");
		Assert.True(Shows("Confirm"));
		Do("click Yes", "wait 1.1");
		Assert.Equal("LEVEL 6 / 10", Text("EngineLevel"));
		Do("click TyreBuy");
		Assert.True(Shows("GetMoreCoins"));
		Assert.False(Shows("Confirm"));
	}

	[Fact]
	public void LevelTenHidesTheBuyButton ()
	{
		PlayerPrefs.SetInt("CarTyre", 10);
		Do("click CarNext", "click StageNext");
		Assert.Equal("LEVEL 10 / 10", Text("TyreLevel"));
		Assert.False(Shows("TyreBuy"));
		Assert.True(Shows("EngineBuy"));
	}
}

public class GameManagerRules : Play
{
	[Fact]
	public void EachStageKeepsItsOwnLevel ()
	{
		Race();
		Do("click UpgradeBack", "click CarNext", "click Snow", "wait 1", "click StageNext", "click Yes");
		Do("click StageNext", "click Play");
		Assert.Equal("Snow", Application.loadedLevelName);
		// Snow starts at its own 400m goal although Mountain is at level 2, and finishing it
		// raises only SnowLevel.
		Assert.Equal("LEVEL 1 : REACH 400m", Text("Level"));
		Do("hold Gas", "wait 27");
		Assert.Equal(2, PlayerPrefs.GetInt("SnowLevel"));
		Assert.Equal(2, PlayerPrefs.GetInt("MountainLevel"));
	}
}

public class GroundSpawnerRules : Play
{
	[Fact]
	public void TiersMoveOnWhenTheirCountRunsOutAndStayWhenTheNextIsEmpty ()
	{
		Do("click CarNext", "click StageNext", "click Play", "hold Gas", "wait 34");
		// Two pieces each of the first four tiers, then VeryHard repeats.
		Assert.Equal(new[] { "Easy", "Easy", "Medium", "Medium", "QuiteHard", "QuiteHard", "Hard", "Hard", "VeryHard", "VeryHard", "VeryHard" }, Pieces());
	}

	[Fact]
	public void OnlyTheNewestPieceSpawns ()
	{
		Do("click CarNext", "click StageNext", "click Play", "wait 0.1");
		GroundSpawner spawner = Find<GroundSpawner>();
		// Handing NewSpawn a piece that is not curGround lays nothing; handing it curGround lays a
		// third.
		spawner.NewSpawn(Find<GroundControl>().transform.parent.gameObject);
		Do("wait 0.1");
		Assert.Equal(2, Pieces().Length);
		spawner.NewSpawn(spawner.curGround);
		Do("wait 0.1");
		Assert.Equal(3, Pieces().Length);
	}
}

public class UICenterOnClickRules : Play
{
	[Fact]
	public void WithoutACentringHelperTheClickSpringsThePanelAlongItsFreeAxes ()
	{
		GameObject panel = new GameObject("Panel");
		// A bare panel built in code, with no centring helper and vertical movement off.
		panel.AddComponent<UIPanel>().clipping = UIDrawCall.Clipping.SoftClip;
		panel.AddComponent<UIScrollView>().canMoveVertically = false;
		GameObject item = new GameObject("Item");
		item.transform.parent = panel.transform;
		item.transform.localPosition = new Vector3(120, -40, 0);
		item.AddComponent<UICenterOnClick>();
		Do("click Item", "wait 2");
		// The item at (120, -40) is centred along x only: the panel moves to -120 and y stays 0.
		Assert.Equal(-120f, panel.transform.localPosition.x, 1);
		Assert.Equal(0f, panel.transform.localPosition.y);
	}
}

public class CameraControlRules : Play
{
	[Fact]
	public void TheCameraStopsAtTheLeftLimit ()
	{
		Do("click CarNext", "click StageNext", "click Play", "hold Brake", "wait 3");
		// Braking reverses the car past x -30, but the camera stops at -3.
		Assert.True(Find<CarControl>().transform.position.x < -30);
		Assert.Equal(-3f, Program.Find("Camera").transform.position.x);
	}
}
