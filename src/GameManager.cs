using UnityEngine;
using System.Collections;

public class GameManager : MonoBehaviour {

	public UILabel gameLevelLabel;
	bool levelComplete = false;

	#region Level Control
	public int curGameLevel = 1;
	[HideInInspector] int targetDistance = 400;
	#endregion

	public CarControl playerControl;
	public Speedometer speedometer;

	[HideInInspector] public int TotalCoins = 0;		//This variable holds our total amount of coins.
	public int coins;		//This variable holds our coins for a single game session.
	public int curDistance;	//This variable holds our current distance.

	public UILabel distanceLabel;
	public UILabel coinLabel;
	public UISprite fuelGuageMain;

	public float targetGravity = -9.81f;
	public int rewardBase = 12500;

	int bestDistance;

	Transform plTransform;

	static string coinPref = "Coins";				//This is our preference keyword for the Total Coins.
	static string distPref = "BestDistance";		//This is our preference keyword for the Best Distance.

	//Pause Menu
	bool isPaused;
	bool isAdjusting = false;
	Rect pauseRect = new Rect(20, 20, 120, 50);
	string title;
	int valu;

	//Button Panels
	public GameObject pauseButton, pausePanel, gamePanel, hudPanel;

	//Menu Level Name;
	public string menuLevelName;

	//End Game
	public GameObject endCamera;
	public GameObject[] endElements;

	public UILabel deathLabel, endDistanceLabel, endCoinLabel;

	public Renderer endCapture;
	Texture2D screenshot;

	public CameraControl cam;

	bool hasEnded;

	public Color dirtColor;

	SocialController socialManager;
	MenuManager menuManager;

	public UIButtonMessage[] allMessages = new UIButtonMessage[0];
	public RepeatButton[] allRepeat = new RepeatButton[0];

	void Start () {
		audio.volume = 0.4f; // lower The Music during Gameplay

		Physics2D.gravity = new Vector2(0, targetGravity);

		socialManager = FindObjectOfType(typeof(SocialController)) as SocialController;
		menuManager = FindObjectOfType(typeof(MenuManager)) as MenuManager;
		GameObject carToSpawn = menuManager.GetCar();
		GameObject player = Instantiate(carToSpawn) as GameObject;
		
		Time.timeScale = 1;

		playerControl = player.GetComponent<CarControl>();

		playerControl.dirtColor = dirtColor;

		plTransform = player.transform;

		pauseRect = new Rect(Screen.width *0.25f, Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.6f);

		if (allMessages.Length > 0) {
			for (int i = 0; i < allMessages.Length; i++) {
				allMessages[i].target = player;
			}
		}

		if (allRepeat.Length > 0) {
			for (int i = 0; i < allRepeat.Length; i++) {
				allRepeat[i].targetObject = player;
			}
		}


		speedometer.SetCar(playerControl);
		cam.player = player.transform;
		LoadData();	//Load our data.

		menuManager.canRate = true;
	}

	/// <summary>
	/// Sets the goal for the current level as 400m per level, so level 3 asks for 1200m, and shows
	/// it for four seconds.
	/// </summary>
	public IEnumerator NextLevel() {
		levelComplete = false;
		targetDistance = curGameLevel * 400;
		gameLevelLabel.text = "LEVEL " + curGameLevel + " : REACH " + targetDistance + "m";
		gameLevelLabel.enabled = true;
		gameLevelLabel.animation.Play();
		yield return new WaitForSeconds(4f);
		gameLevelLabel.enabled = false;
		
	}

	/// <summary>
	/// Flags the level done at once so Update does not restart this coroutine each frame while the
	/// distance stays past the goal.
	/// </summary>
	public IEnumerator CompleteLevel() {
		levelComplete = true;
		yield return new WaitForSeconds(0.005f);
		gameLevelLabel.text = "LEVEL " + curGameLevel + " COMPLETED";
		curGameLevel += 1;

		// The level is saved per scene, keyed by the scene name plus "Level", so each map keeps
		// its own progress.
		PlayerPrefs.SetInt(Application.loadedLevelName + "Level", curGameLevel);
		gameLevelLabel.enabled = true;
		gameLevelLabel.animation.Play();
		yield return new WaitForSeconds(3f);
		gameLevelLabel.animation.Stop();
		// The reward uses the level number after the increment, so finishing level 1 with the
		// default base gives 2 * 12500 = 25000 coins.
		int reward = curGameLevel * rewardBase;
		gameLevelLabel.text = "REWARD + " + reward + "coins";
		coins += reward;
		gameLevelLabel.animation.Play();
		yield return new WaitForSeconds(3f);
		// Saves only after the reward is added to the session coins, so the stored total includes
		// it.
		SaveData();
		gameLevelLabel.animation.Stop();
		StartCoroutine("NextLevel");
	}

	void Update () {
		if (!hasEnded) {
			//Change our current distance to our player's traveled distance.
			if (plTransform.position.x * 1.3f > curDistance) {
				// Distance is the car's x position times 1.3, floored, and it only ever grows, so
				// driving backwards never lowers it.
				curDistance = Mathf.FloorToInt(plTransform.position.x * 1.3f);
			}

			//We don't want to change our distance further than our max distance.
			curDistance = Mathf.Clamp(curDistance, 0, 100000);

			//We set our best distance to our current distance if it's less than our current distance.
			if (bestDistance < curDistance) {
				bestDistance = curDistance;
			}

			//We print a simple distance meter for our player.
			distanceLabel.text = curDistance + "m out of " + targetDistance + "m" + "  (BEST: " + bestDistance + "m )";
			//Display the total amount of coins, as well as the current coins earned from the level.
			coinLabel.text = (TotalCoins + coins).ToString();			

			//Return the value of our petrol.
			float guageVal = playerControl.petrolValue;
			//We draw our fuel guage.
			fuelGuageMain.fillAmount = guageVal / 100;

			// CompleteLevel is stopped before starting so that only one copy runs at a time.
			if (curDistance >= targetDistance && !levelComplete)
			{
				StopCoroutine("CompleteLevel");
				StartCoroutine("CompleteLevel");
			}
		} else {
			// After the end screen, a click on the right half of the screen or Escape goes back to
			// the main menu.
			if ((Input.GetMouseButtonDown(0) && Input.mousePosition.x > Screen.width * 0.5f) || Input.GetKeyDown(KeyCode.Escape) && hasEnded) {
				Application.LoadLevel("MainMenu");
			}
		}
	}

	public void PauseGame() {
		if (!isPaused) {	//If our game is not paused, the game will pause!
			// A time scale of zero freezes physics and timed waits, so coroutines using
			// WaitForSeconds also stop until the game resumes.
			Time.timeScale = 0;
			playerControl.isReady = false;
			pauseButton.SetActive(false);
			pausePanel.SetActive(true);
			gamePanel.SetActive(false);
			isPaused = true;
		}
	}

	public void ResumeGame() {
		if (isPaused) {	//If our game is paused, the game will resume!
			Time.timeScale = 1;
			playerControl.isReady = true;
			pauseButton.SetActive(true);
			pausePanel.SetActive(false);
			gamePanel.SetActive(true);
			isPaused = false;
		}
	}

	public void RestartGame() {
		// The time scale must be set back to 1 before reloading, since it carries over between
		// scenes and a paused restart would start frozen.
		Time.timeScale = 1;
		playerControl.isReady = true;
		isPaused = false;
		Application.LoadLevel(Application.loadedLevelName);	//Load this level again.
	}

	public void QuitGame() {
		Application.LoadLevel(menuLevelName);	//Go back to our menu level.
	}

	#region save/load
	void SaveData() {	//This function is for our save system.
		// Session coins are merged into the stored total here, so saving twice in one session is
		// fine because TotalCoins itself is not changed.
		PlayerPrefs.SetInt(coinPref, TotalCoins + coins);	//Save our Total Coins to our Player's Device.
		PlayerPrefs.SetInt(distPref, bestDistance);		//Save our Best Distance to our Player's Device.
	}

	void LoadData() {	//This function is for our load system.
		TotalCoins = PlayerPrefs.GetInt(coinPref);			//Load our Total Coins from our Player's Device.
		bestDistance = PlayerPrefs.GetInt(distPref);		//Load our Best Distance from our Player's Device.

		// A missing key reads as 0, which falls back to level 1.
		if (PlayerPrefs.GetInt(Application.loadedLevelName + "Level") > 0)
		{
			curGameLevel = PlayerPrefs.GetInt(Application.loadedLevelName + "Level");
		} else {
			curGameLevel = 1;
		}
		// Starting the level intro here makes sure it runs after the saved level is loaded.
		StartCoroutine("NextLevel");
	}
	#endregion

	#region Add Coins
	public void AddCoin(int money) {	//This function counts the amount of coins on a level.
		coins += money;							//Add money to our coin's total.			
	}
	#endregion

	#region Game Control


	public void Die(string message) {	//This function is used when our player dies.
		EndGame(coins, curDistance, message);
	}

	
	public void EndGame(int money, int dist, string loseType) {	//This function ends our game.

		deathLabel.text = loseType;
		endDistanceLabel.text = dist.ToString() + "m out of " + targetDistance + "m";
		endCoinLabel.text = "+" + coins.ToString() + " COINS";
		
		StartCoroutine("Finish");						//Start our Finish function.
	}

	IEnumerator Finish() {
		// The snapshot is taken before the panels are hidden, so the captured image still shows
		// the game HUD.
		StartCoroutine(TakeSnapshot(Screen.width, Screen.height));
		yield return new WaitForSeconds(0.1f);
		gamePanel.SetActive(false);
		hudPanel.SetActive(false);
		SaveData();
		yield return new WaitForSeconds(0.001f);
		endCamera.SetActive(true);
		endElements[0].SetActive(true);
		yield return new WaitForSeconds(0.6f);

		for(int i = 1; i < endElements.Length; i++) {
			endElements[i].SetActive(true);
			yield return new WaitForSeconds(0.3f);
		}

		// hasEnded is set only after every end element is shown, so the menu input in Update waits
		// until the summary is complete.
		hasEnded = true;

		if (playerControl != null) {
			playerControl.gameObject.SetActive(false);
		}
	}

	public IEnumerator TakeSnapshot(int width, int height) {
		// ReadPixels must run after the frame is rendered, or it would copy an unfinished back
		// buffer.
		yield return new WaitForEndOfFrame(); 
        var texture = new Texture2D( width, height, TextureFormat.RGB24, false );
        texture.ReadPixels( new Rect( 0, 0, width, height ), 0, 0 );
        texture.Apply();
        screenshot = texture;
        screenshot.anisoLevel = 1;
   
        // The capture is detached from its parent so it stays in place when the player object it
        // follows is disabled.
        endCapture.transform.parent = null;
        endCapture.material.mainTexture = screenshot;
        yield return new WaitForSeconds(0.3f);
	}
	#endregion
}
