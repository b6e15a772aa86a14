/*
 * Runs one gameplay scene. On start it takes the level from the shared GameManager (level 1 when
 * there is no session), keeps that level's objects and destroys the other levels. It then places
 * the chosen player at the level's spawn point and shows the first finish point. In carrier mode,
 * a once-a-second invoke counts down the level's time limit and calls GameManager.GameLoose at
 * zero; other modes show "FREE" and keep the timer paused. The public LevelCheck moves to the next
 * finish point and, when the manager's objective count is zero or its status is "Loose", starts
 * ShowDialog. ShowDialog stops the clock, saves unlock progress on a win, shows the result dialog
 * and awards stars by time left.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class GameController : MonoBehaviour {
	#region Variables
	/// <summary>
	/// The enum member's name goes to SceneManager.LoadScene, so it must match a scene name in the
	/// build.
	/// </summary>
	[Separator("Scene")]
	public GameScenes nextScene;
	public GameScenes previousScene;

	[SerializeField]
	GameObject gameLevels;

	[SerializeField]
	GameObject fuelBarObject;

	/// <summary>
	/// Indexed by player index; each entry pairs a player object with the controls group that
	/// SwitchControls shows or hides.
	/// </summary>
	[Separator("Player's List")]
	public PlayerList[] players;

	[Separator("Dialogs")]
	public Dialogs dialogs;

	[Separator("Sounds")]
	public Sounds sounds;

	/// <summary>
	/// NextLevel does nothing at this level, and ShowDialog shows the game-complete dialog instead
	/// of the level-complete one when the current level equals it.
	/// </summary>
	[Separator("Level's Detail")]
	[Tooltip("How many \"Levels\" you want to be playable")]
	public int playableLevels;	
	/// <summary>
	/// Indexed by currentLevel - 1, so level 1 is element 0 and the array needs at least as many
	/// entries as the highest level played.
	/// </summary>
	public LevelDetail[] levelDetail;

	[Separator("Dialog Time Delay")]
	[Tooltip("After how much time dialog box should appear?")]
	public float levelWinTime;

	[Tooltip("After how much time dialog box should appear?")]
	public float levelFailTime;

	[Separator("Only For Debugging")]
	public GameDebugging gameDebugging;

	/// <summary>
	/// starIndex starts at 0 or 3 and steps up by at most two, so entries 0–2 serve the
	/// level-complete dialog and 3–5 the game-complete one.
	/// </summary>
	[Separator("Level CompletionStars")]
	[SerializeField]
	GameObject[] levelCompletionStars;

	GameObject mainPlayer;

	int minutes;
	int seconds;
	int currentLevel;
	int currentPlayerIndex;
	/// <summary>
	/// Index of the next objective whose finish point is shown; ShowObjectiveInstruction raises it
	/// each time a point is activated.
	/// </summary>
	int finishCount;

	#region Stars Variables
	WaitForSeconds starsWait = new WaitForSeconds (0.1f);
	WaitForSeconds startWait = new WaitForSeconds (1f);

	int starsCount;
	int starIndex;

	/// <summary>
	/// The level's limit in seconds; AddTime resets it to the remaining time, so the star
	/// percentage is measured from the last reward.
	/// </summary>
	float totalTime;
	float currentTime;
	float timePercent;

	string timer;
	string levelInstruction = string.Empty;
	#endregion

	/// <summary>
	/// Static, so the value lives on across scene loads; Start sets it again in each gameplay
	/// scene.
	/// </summary>
	public static bool isTimerPaused;

	#region bool Variables
	[Separator("bool variables")]

	[SerializeField]
	bool showGameOverReson;
	[SerializeField]
	bool isCarrier;
	[SerializeField]
	bool isUseReward;
	bool instructionOneTime;
	#endregion
	#endregion

	#region Main Game Functions
	void Awake() 
	{
		// Set in Awake, which runs before any Start, so other scripts' Start methods already see
		// the gameplay state.
		Singleton<GameManager>.Instance.gamestate = GAMESTATE.GAMEPLAYSTART_STATE;
		InitializeVariables ();
		ResetVariables ();

		if (!Singleton<GameManager>.Instance.sessionStatus && Application.isEditor && isCarrier) 
			Singleton<GameManager>.Instance.gameMode = MODE.carrierMode;

	}

	void Start () {
		// Time.timeScale is global and survives scene loads, and PauseGame and the star coroutine
		// leave it near zero.
		Time.timeScale = 1;
		AudioListener.pause = false;
		// Must run before InitLevel, which indexes levelDetail with currentLevel - 1.
		LevelAndPlayerDecision ();

		if (!Singleton<GameManager>.Instance.initialized)
			InitGame ();

		InitLevel ();

		if (Singleton<GameManager>.Instance.gameMode == MODE.carrierMode) 
		{
			gameLevels.SetActive (true);
			isTimerPaused = false;
			dialogs.coinsText.text = GameSaveData.Instance.Stars.ToString ();
			InvokeTime ();

			// Example: 2 minutes 30 seconds gives 2 * 60 + 30 = 150 seconds.
			totalTime = levelDetail [currentLevel - 1].levelTimeSettings.minutes * 60 + levelDetail[currentLevel - 1].levelTimeSettings.seconds;
			currentTime = totalTime;
		} 
		else 
		{
			isTimerPaused = true;
			gameLevels.SetActive (false);
			dialogs.timerText.text = "FREE";
			players [0].playerObject.SetActive (true);
		}
		AdsManager.LogLevelStart (Singleton<GameManager>.Instance.currentLevel);
	}

	void Update () 
	{
	}

	void InvokeTime() {
		// First tick after half a second, then one tick a second; the timer is an invoke rather
		// than Update, so CancelInvoke stops it. A timer already running is stopped first, so the
		// clock never ticks twice a second.
		CancelInvoke ("Timer");
		InvokeRepeating ("Timer", 0.5f, 1f);
	}

	/// <summary>
	/// Each tick first subtracts a second and then shows the result. Example: currentTime 61
	/// becomes 60, and 60 / 60 gives 1 minute with 0 seconds, shown as "1:00". Either pause flag
	/// skips the tick without cancelling the invoke.
	/// </summary>
	void Timer() {
		if (!levelDetail [currentLevel - 1].levelTimeSettings.timePaused && !isTimerPaused) {
			if (currentTime > 0f) {
				currentTime--;
				int minutes = Mathf.FloorToInt (currentTime / 60f);
				int seconds = Mathf.FloorToInt (currentTime - minutes * 60);
				dialogs.timerText.text = string.Format ("{0:0}:{1:00}", minutes, seconds);
			} else {
				// Cancelling here means the loss is reported once; AddTime can start the invoke
				// again.
				CancelInvoke ("Timer");
				isTimerPaused = true;
				Singleton < GameManager> .Instance.gameStatus = "asdasd";
				Singleton < GameManager> .Instance.GameLoose(0);
			}
		}
	}

	void InitializeVariables() {
		mainPlayer = null;
		minutes = seconds = currentLevel = currentPlayerIndex = finishCount = 0;
		timer = string.Empty;
		starsCount	 = 0;
	}

	void ResetVariables() {
		Singleton <GameManager>.Instance.gameStatus = null;
		Singleton <GameManager>.Instance.fuelOutIndication = false;
	}

	void PlayerDecision() {

	}

	void LevelAndPlayerDecision() {
		// Without a level-selection session, as when the scene is played directly, level 1 is
		// played, and the manager is told so for the scripts that read its level.
		if (Singleton<GameManager>.Instance.sessionStatus) {
			currentLevel = Singleton<GameManager>.Instance.currentLevel;
			// This index only passes the range check in SpawnPlayers, which then replaces it with
			// the manager's current player.
			currentPlayerIndex = levelDetail [currentLevel - 1].primaryPlayer.playerIndex;
		} else
			currentLevel = Singleton<GameManager>.Instance.currentLevel = 1;
	}

	void InitGame() {
		GameDataHelper.LoadProgress ();
		Singleton<GameManager>.Instance.initialized = true;
	}

	/// <summary>
	/// Objectives are linked to their child objects first, because ActivateLevel counts them and
	/// ActivateFinishPoint reads their finish points.
	/// </summary>
	void InitLevel() {
		SoundsCheck();
		InitLevelObjectives ();
		SpawnPlayers ();
		ActivateLevel ();
		ActivateFinishPoint ();
	}

	void InitLevelObjectives() {
		// Child i of the objective parent becomes objective i's finish point, so levelObjectives
		// needs at least as many entries as there are children.
		int objectiveLength = levelDetail [currentLevel - 1].objectiveParent.transform.childCount;
		print ("objectiveLength = " + objectiveLength);

		if (objectiveLength > 0) {
			for (int i = 0; i < objectiveLength; i++) {
				levelDetail [currentLevel - 1].levelObjectives [i].finishPoint = levelDetail [currentLevel - 1].objectiveParent.transform.GetChild (i).gameObject;
				levelDetail [currentLevel - 1].levelObjectives [i].finishPoint.SetActive (false);
			}

			// All points are hidden first and only the first is shown, so the player sees one
			// destination at a time.
			levelDetail [currentLevel - 1].levelObjectives [0].finishPoint.SetActive (true);
		} else 
			Debug.LogError ("No Level Objectives have been defined in the inspector !");
	}

	void SpawnPlayers () {
		if (players.Length > 0 && currentPlayerIndex < players.Length) {
			if (levelDetail [currentLevel - 1].primaryPlayer.playerIndex >= 0) {
				currentPlayerIndex = Singleton<GameManager>.Instance.currentPlayer;
				SetPlayerPosition (players [currentPlayerIndex].playerObject, levelDetail [currentLevel - 1].primaryPlayer.spawnPoint);

				SwitchControls (1, true);

				players [currentPlayerIndex].playerObject.SetActive (true);
			} else 
				Debug.LogError ("Player at Index->" + levelDetail [currentLevel - 1].primaryPlayer.playerIndex + " has not been assigned in the inspector !");
		} else 
			Debug.LogError ("Player->" + currentPlayerIndex + " has not been assigned in the inspector !");
	}

	void SetPlayerPosition(GameObject playerObject, Transform spawnPoint) {
		playerObject.transform.position = spawnPoint.position;
		playerObject.transform.rotation = spawnPoint.rotation;
	}

	/// <summary>
	/// bit becomes the alpha (0 hidden, 1 shown), and flag sets input and raycast blocking. It
	/// always acts on currentPlayerIndex, so callers must set the index before calling.
	/// </summary>
	void SwitchControls(int bit, bool flag) {
		players [currentPlayerIndex].playerControls.alpha = bit;
		players [currentPlayerIndex].playerControls.interactable = flag;
		players [currentPlayerIndex].playerControls.blocksRaycasts = flag;
	}

	/// <summary>
	/// The old player's controls are hidden before the index changes and the new ones are shown
	/// after. Without deActivePrevious, the old object is passed to DeActivatePlayer instead of
	/// being deactivated here.
	/// </summary>
	public void SwitchPlayer(int playerIndex, bool deActivePrevious = false) {
		if (playerIndex >= players.Length) {
			Debug.LogError ("Player at index #" + playerIndex + " does not exist.");
			return;
		}

		if (!deActivePrevious)
			DeActivatePlayer (players [currentPlayerIndex].playerObject);
		else
			players [currentPlayerIndex].playerObject.SetActive (false);
		SwitchControls (0, false);

		// Stored on the manager so the next SpawnPlayers, after a reload, spawns this player.
		Singleton<GameManager>.Instance.currentPlayer = currentPlayerIndex = playerIndex;
		players [currentPlayerIndex].playerObject.SetActive (true);
		SwitchControls (1, true);
	}

	void ActivatePlayer(GameObject playerObject) {

	}

	void DeActivatePlayer(GameObject playerObject) {

	}

	/// <summary>
	/// The other levels' spawn-point parents and level objects are destroyed; the kept level's
	/// objective count becomes the manager's count, which LevelCheck compares to zero.
	/// </summary>
	void ActivateLevel() {
		for (int i = 0; i < levelDetail.Length; ++i) {
			if (i == currentLevel - 1)
				levelDetail [i].levelObject.SetActive (true);
			else {
				Destroy (levelDetail [i].primaryPlayer.spawnPoint.transform.parent.gameObject);
				Destroy (levelDetail [i].levelObject);
			}
		}
		Singleton<GameManager>.Instance.objectives = levelDetail[currentLevel - 1].levelObjectives.Length;
		gameDebugging.objectivesLeft = Singleton<GameManager>.Instance.objectives;
		gameDebugging.levelTime = levelDetail [currentLevel - 1].levelTimeSettings.minutes * 60 + levelDetail [currentLevel - 1].levelTimeSettings.seconds;
	}

	void SoundsCheck() {
		// Only logs when all three sounds are missing.
		if (sounds.countDown == null && sounds.levelComplete == null && sounds.levelFail == null) {
			Debug.Log("Sounds are not assigned in inspector");
		}
	}

	/// <summary>
	/// Example with three objectives: at start finishCount is 0, so point 0 is shown and the count
	/// becomes 1. The next call may hide point 0, shows point 1 and makes the count 2. Once the
	/// count equals the length, nothing more is shown and the count stops rising.
	/// </summary>
	void ActivateFinishPoint() {
		if (finishCount > 0 && levelDetail [currentLevel - 1].levelObjectives [finishCount - 1].hidePreviousObjective) {
			DeActivateFinishPoint ();
		}

		if (finishCount < levelDetail [currentLevel - 1].levelObjectives.Length) {
			if (levelDetail [currentLevel - 1].levelObjectives [finishCount].finishPoint != null) {
				levelDetail [currentLevel - 1].levelObjectives [finishCount].finishPoint.SetActive (true);
			}
			ShowObjectiveInstruction ();
		}
	}

	void DeActivateFinishPoint() {
		// Only called when finishCount is above zero, so finishCount - 1 is the point shown last.
		if (finishCount <= levelDetail [currentLevel - 1].levelObjectives.Length && levelDetail [currentLevel - 1].levelObjectives [finishCount - 1].finishPoint != null)
			levelDetail [currentLevel - 1].levelObjectives [finishCount - 1].finishPoint.SetActive (false);
	}

	void ShowObjectiveInstruction() {
		if (dialogs.instructionOnLevelStart && !instructionOneTime) {
			instructionOneTime = true;
			// Slides the instruction panel to y 0 over one second after a 0.6 s delay;
			// ObjectiveInstructionAnim later slides it back down to -250.
			LeanTween.moveY (dialogs.instructionText.transform.parent.gameObject.GetComponent<RectTransform> (), 0f, 1.0f).setEase(LeanTweenType.easeOutQuad).setDelay(.6f); 
			levelInstruction = "follow the indicator on map to get the destination point";

			StartCoroutine (ObjectiveInstructionAnim (levelInstruction, dialogs.instructionText));
		}
		// Raised whether or not the instruction shows, because this count drives which finish
		// point comes next.
		finishCount++;
	}

	#region level check method
	public void LevelCheck(int reasonIndex = 0) {
		gameDebugging.objectivesLeft = Singleton<GameManager>.Instance.objectives;

		if (Singleton<GameManager> .Instance.gameStatus != "Loose") {
			ActivateFinishPoint ();

			// Zero remaining objectives is the only win condition checked here.
			if (Singleton<GameManager>.Instance.objectives == 0) {
				Singleton<GameManager>.Instance.gameWin = true;
				DisableBackgroundLoops ();
				sounds.levelComplete.SetActive(true);
				StartCoroutine (ShowDialog ());
			}
		} else {
			DisableBackgroundLoops ();
			print ("Enter in Game Over");
			sounds.levelFail.SetActive (true);
			StartCoroutine (ShowDialog ());
		}
	}
	#endregion

	void DisableBackgroundLoops() {
		for (int i = 0; i < sounds.backgroundLoops.Length; ++i) {
			sounds.backgroundLoops [i].SetActive (false);
		}
	}

	IEnumerator ShowDialog() {
		// With no argument, every invoke on this behaviour is cancelled, including the countdown.
		CancelInvoke ();
		// Also set on the level, so Timer skips even if the invoke is started again.
		levelDetail [currentLevel - 1].levelTimeSettings.timePaused = true;

		if (sounds.countDown.activeInHierarchy)
			Debug.LogError ("count down timer still running");

		isTimerPaused = true;
		FuelBar.isFuelRunning = false;
		if (Singleton<GameManager>.Instance.gameStatus == "Loose") {
			// WaitForSeconds uses scaled time, so a near-zero timeScale stretches this delay.
			yield return new WaitForSeconds (levelFailTime);
			if (showGameOverReson) {
				dialogs.reasonObject.SetActive (true);
				dialogs.levelFailReasonText.text = Singleton<GameManager>.Instance.gameFailReason;
			}
			dialogs.levelFail.SetActive (true);
			AdsManager.ChartBoostAds ();
		} 
		else 
		{
			// Saved before the delay, so the unlock is kept even if the player leaves during the
			// wait.
			SaveLevel ();
			yield return new WaitForSeconds (levelWinTime);
			if (currentLevel == playableLevels){
				starIndex = 3;
				dialogs.gameComplete.SetActive (true);
			} else {
				starIndex = 0;
				dialogs.levelComplete.SetActive (true);
			} 
			AdsManager.UnityAds ();
			if (isUseReward) {
				StartCoroutine (starOnLevelComplete ());
			}

		}

		yield return new WaitForSeconds (2f);
	}

	/// <summary>
	/// Types one character every 0.1 s. The 56-character instruction takes 0.8 + 5.6 + 0.8 = 7.2 s
	/// before the slide-out, which then waits its own 0.6 s delay.
	/// </summary>
	IEnumerator ObjectiveInstructionAnim(string text, Text textUI) {
		yield return new WaitForSeconds (0.8f);
		textUI.text = string.Empty;
		foreach (char currentChar in text) {
			yield return new WaitForSeconds(0.1f);
			textUI.text += currentChar;
		}
		yield return new WaitForSeconds (.8f);
		LeanTween.moveY (dialogs.instructionText.transform.parent.gameObject.GetComponent<RectTransform> (), -250f, 2.0f).setEase(LeanTweenType.easeOutQuad).setDelay(0.6f);
	} 

	/// <summary>
	/// At 50% or more of the time left the player gets 3 stars, at 30% 2 and at 10% 1; below that
	/// they get none. Example: 60 of 150 seconds left is 40%, which gives 2 stars. The stars are
	/// saved, then time is slowed to 0.001.
	/// </summary>
	IEnumerator starOnLevelComplete() {
		if (TimePercentage () >= 50.0f) {
			starsCount = 3;
			levelCompletionStars [starIndex].SetActive (true);
			yield return starsWait;
			starIndex += 1;
			levelCompletionStars [starIndex].SetActive (true);
			yield return starsWait;
			starIndex += 1;
			levelCompletionStars [starIndex].SetActive (true);
			yield return starsWait;
		} else if (TimePercentage () >= 30.0f) {
			starsCount = 2;
			levelCompletionStars [starIndex].SetActive (true);
			yield return starsWait;
			starIndex += 1;
			levelCompletionStars [starIndex].SetActive (true);
			yield return starsWait;
		} else if (TimePercentage () >= 10.0f) {
			starsCount = 1;
			levelCompletionStars [starIndex].SetActive (true);
			yield return starsWait;
		}


		GameSaveData.Instance.Stars += starsCount;
		GameDataHelper.SaveProgress ();
		yield return starsWait;
		Time.timeScale = 0.001f;
	}

	/// <summary>
	/// Rounded to one decimal place. In free mode both times are zero, so the result is NaN, every
	/// threshold test fails and no stars are given.
	/// </summary>
	float TimePercentage() {
		timePercent = (currentTime / totalTime) * 100f;
		timePercent = (float)Math.Round (timePercent, 1);
		return timePercent;
	}

	#region Reward Methods
	/// <summary>
	/// Example: with 5 seconds left, both times become 65, so later percentages are measured
	/// against 65. The invoke is restarted because reaching zero cancelled it.
	/// </summary>
	public void AddTime() {
		currentTime = currentTime + 60;
		totalTime = currentTime;
		isTimerPaused = false;
		dialogs.watchVideoDialog.SetActive (false);
		InvokeTime ();
	}

	public void NoVideoIsAvailable() {
		dialogs.noVideoIsAvailableDialog.SetActive (true);
	}
	
	#endregion

	/// <summary>
	/// Only winning the highest unlocked level unlocks another. Example: unlockLevel 3 and level 3
	/// won gives 4, while replaying level 2 changes nothing.
	/// </summary>
	void SaveLevel() {
		if (currentLevel == GameSaveData.Instance.unlockLevel) {
			GameSaveData.Instance.unlockLevel += 1;
			GameDataHelper.SaveProgress ();
		}
	}

	public void PauseGame() {
		dialogs.gamePause.SetActive (true);
		AudioListener.pause = true;
		isTimerPaused = true;

		AdsManager.ShowAdmobInterstitialMethod();
		// Invokes and WaitForSeconds run on scaled time, so this almost stops them; isTimerPaused
		// also blocks the countdown.
		Time.timeScale = 0.0001f;
	}

	public void ResumeGame() {
		dialogs.gamePause.SetActive (false);
		Time.timeScale = 1;
		isTimerPaused = false;
		AudioListener.pause = false;
	}

	public void RetryLevel() {
		dialogs.loadingScreen.SetActive (true);
		// Reloads by build index; the manager keeps currentLevel, so the same level is built
		// again.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().buildIndex);
	}

	public void NextLevel() {
		if (currentLevel != playableLevels){
			// Raised before the load, so the next gameplay scene reads the new level.
			Singleton<GameManager>.Instance.currentLevel++;
			dialogs.loadingScreen.SetActive (true);
			SceneManager.LoadScene (nextScene.ToString ());
		}
	}

	public void MainMenu() {
		dialogs.loadingScreen.SetActive (true);
		SceneManager.LoadScene (previousScene.ToString ());
	}

	public void WatchVideoOnClick() {
		if (Singleton<GameManager>.Instance.CheckNetworkConnection()) {
			dialogs.networkConnectionErrorDialog.SetActive (false);
			dialogs.noVideoIsAvailableDialog.SetActive (false);
			
			AdsManager.WatchAdmobRewardedVideo();
		}
		else
			dialogs.networkConnectionErrorDialog.SetActive (true);
	}

	public void CancelTheWatchVideo() {
		// This reason appears in the fail dialog when showGameOverReson is set.
		Singleton<GameManager>.Instance.gameFailReason = "your time is up";
		Singleton<GameManager>.Instance.gameStatus = "asdas";
		Singleton<GameManager>.Instance.GameLoose (0);
	}

	public void GameOverDialog() {
		Singleton<GameManager>.Instance.GameLoose (0);
	}
	#endregion
}
