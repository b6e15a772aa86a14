// The host's part: builds the game's three scenes in code, as the engine's scene files would: the
// objects, tags, colliders and the scripts' serialized fields. Missing art is a named blank sprite.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Makes Register run once; a second call adds nothing.
	/// </summary>
	static bool registered;
	/// <summary>
	/// GamePlay sets this before it makes the levels, and Bay reads it. Being static, it carries
	/// over between loads, so making levels before setting it would hand bays the previous load's
	/// GameLogic, or null on the first load.
	/// </summary>
	static GameLogic gameLogic;
	/// <summary>
	/// The HUD ring and circle are made before the fuel station, so BayParts hands the same pair to
	/// every bay and to the station.
	/// </summary>
	static GameObject parkingRing;
	static Image parkingCircle;

	/// <summary>Registers the scenes in build order: MainMenu, LevelSelection, GamePlay.</summary>
	public static void Register () {
		if (registered) return;
		registered = true;
		// Names are the enum names, and the add order gives MainMenu index 0, the scene
		// Program.Main loads.
		SceneManager.AddScene (GameScenes.MainMenu.ToString (), MainMenu);
		SceneManager.AddScene (GameScenes.LevelSelection.ToString (), LevelSelection);
		SceneManager.AddScene (GameScenes.GamePlay.ToString (), GamePlay);
	}

	static void MainMenu () {
		Make ("InAppLock").AddComponent<InAppLock> ();
		GameObject panel = Make ("SettingsPanel");
		// The panel holds both the script and its buttons.
		Settings (panel, panel);
	}

	/// <summary>The settings script, and its four buttons under panel.</summary>
	static void Settings (GameObject scriptObject, GameObject panel) {
		// Each button's click is bound to the script instance made here. Each sprite pair is plain
		// first, selected second. The UI block is set by name once it is filled. GamePlay reuses
		// this method, with the script on HUD and the buttons in the pause dialog.
		GameSettingScript settings = scriptObject.AddComponent<GameSettingScript> ();
		gameSettingUI ui = new gameSettingUI ();
		ui.soundBtn = Btn ("SoundButton", panel, settings.SoundOnOffMethod);
		ui.soundOnOffSprite = Sprites ("SoundOn", "SoundOff");
		ui.arrowBtn = Btn ("ArrowButton", panel, settings.ArrowSelected);
		ui.arrowSprite = Sprites ("Arrow", "ArrowSelected");
		ui.tiltBtn = Btn ("TiltButton", panel, settings.TiltSelected);
		ui.tiltSprite = Sprites ("Tilt", "TiltSelected");
		ui.steeringBtn = Btn ("SteeringButton", panel, settings.SteeringSelected);
		ui.steeringSprite = Sprites ("Steering", "SteeringSelected");
		Set (settings, "gameSettingUI", ui);
	}

	static void LevelSelection () {
		GameObject canvas = Make ("LevelSelection");
		LevelSelectionScript script = canvas.AddComponent<LevelSelectionScript> ();
		GameObject buttonsBG = Make ("LevelButtons", canvas, tag: "LevelButtonBG");
		Button[] buttons = new Button[2];
		for (int i = 0; i < buttons.Length; i++) {
			// A C# for loop shares one variable across passes, so a fresh copy is taken each pass.
			// Button 0 calls SelectLevelOnClick(1) and button 1 calls SelectLevelOnClick(2);
			// capturing i and adding 1 at click time would give 3 for both.
			int level = i + 1;
			buttons [i] = Btn ("Level" + level + "Button", buttonsBG, () => script.SelectLevelOnClick (level));
			// Each level button gets a child lock image named after its level.
			Make ("Level" + level + "Lock", buttons [i].gameObject).AddComponent<Image> ();
		}
		GameObject loading = Make ("LoadingBG", canvas);
		Set (script, "nextScene", GameScenes.GamePlay);
		Set (script, "previousScene", GameScenes.MainMenu);
		Set (script, "levelButton", buttons);
		// The back button has no listener here; Btn skips a null action.
		Set (script, "backButton", Btn ("BackButton", canvas, null));
		Set (script, "levelButtonBG", buttonsBG);
		Set (script, "loadingBG", loading.AddComponent<Image> ());
		Image slider = Make ("LoadingSlider", loading).AddComponent<Image> ();
		// The loading bar starts empty.
		slider.fillAmount = 0f;
		Set (script, "loadingSlider", slider);
		Set (script, "islocked", true);
	}

	static void GamePlay () {
		GameObject hud = Make ("HUD");

		// The car is built inactive, like the second car, so neither car's scripts start until it
		// is activated.
		GameObject car = Make ("PlayerCar", tag: "Player", active: false);
		// A 2 × 1.5 × 4 box is raised by half its height, 0.75, so its bottom sits at the car's
		// origin.
		Box (car, 2f, 1.5f, 4f, false).center = new Vector3 (0f, 0.75f, 0f);
		car.AddComponent<Rigidbody> ();
		RCC_CarControllerV3 carController = car.AddComponent<RCC_CarControllerV3> ();
		Player player = car.AddComponent<Player> ();
		// The front-left wheel sits at local (-1, 0, 1.5) and the rear-right at (1, 0, -1.5), the
		// same offsets as each bay's markers. With an unrotated car at a bay's origin, each wheel
		// box overlaps its marker.
		GameObject wheel = Make ("WheelFL", car, -1f, 0f, 1.5f, "PlayerWheelFLCollider");
		Box (wheel, 0.5f, 0.5f, 0.5f, false);
		// Only this wheel gets a WheelRotation, tied to the car's controller.
		wheel.AddComponent<WheelRotation> ().rccCarControllerV3 = carController;
		Box (Make ("WheelRR", car, 1f, 0f, -1.5f, "PlayerWheelRRCollider"), 0.5f, 0.5f, 0.5f, false);
		// Two cargo slots at the top of the car's box, handed to GameLogic below as its material
		// list.
		GameObject[] carCargo = { Make ("CarCargo0", car, 0f, 1.5f, 0f), Make ("CarCargo1", car, 0f, 1.5f, -1f) };
		Set (player, "blMiniMap", Make ("MiniMap").AddComponent<bl_MiniMap> ());
		player.rccSetting = RCC_Settings.Instance;
		Make ("MainCamera").AddComponent<RCC_Camera> ().playerCar = carController;

		GameObject controls = Make ("Controls", hud);
		// One MobileButton serves both control sets: Gas2Button calls the same gas method as
		// GasButton.
		MobileButton pedals = controls.AddComponent<MobileButton> ();
		Btn ("GasButton", controls, pedals.ClickOnGasButton);
		Btn ("BrakeButton", controls, pedals.ClickOnBrakeButton);
		// The second car has no parent, collider or scripts, and stands at world (10, 0, -20).
		GameObject car2 = Make ("PlayerCar2", null, 10f, 0f, -20f, active: false);
		GameObject controls2 = Make ("Controls2", hud);
		Btn ("Gas2Button", controls2, pedals.ClickOnGasButton);

		gameLogic = Make ("GameLogic").AddComponent<GameLogic> ();
		Set (gameLogic, "controls", controls);
		Set (gameLogic, "playerObjectMaterials", new List<GameObject> (carCargo));
		GameObject fader = Make ("ScreenFader", hud, tag: "FaderObject");
		// Black at alpha 0, so the screen starts clear and FadeOut can darken it.
		fader.AddComponent<Image> ().color = new Color (0f, 0f, 0f, 0f);
		fader.AddComponent<ScreenFader> ();
		parkingRing = Make ("ParkingRing", hud);
		parkingCircle = Make ("ParkingCircle", parkingRing).AddComponent<Image> ();

		// The fuel station is not built with Bay. It gets FuelParking and only the shared bay
		// parts, so it has none of Parking's fields such as isDrop.
		GameObject station = Make ("FuelStation", null, 20f, 0f, 0f);
		FuelParking fuelParking = station.AddComponent<FuelParking> ();
		station.AddComponent<bl_MiniMapItem> ().icon = Make ("FuelStationIcon", station);
		// FuelParking takes the station GameObject here, while Bay gives Parking the
		// bl_MiniMapItem component under the same field name.
		Set (fuelParking, "blMiniMapItemObj", station);
		BayParts (fuelParking, station);
		GameObject fuelBarObject = Make ("FuelBar", hud, tag: "FuelBarGameObject");
		FuelBar fuelBar = fuelBarObject.AddComponent<FuelBar> ();
		GameObject alert = Make ("FuelAlert", hud, 0f, 950f);
		alert.AddComponent<Image> ();
		Set (fuelBar, "fuelImageFill", Make ("FuelFill", fuelBarObject).AddComponent<Image> ());
		Set (fuelBar, "fuelAlertText", Make ("FuelAlertText", alert).AddComponent<Text> ());
		Set (fuelBar, "fuelAlertDialog", alert);
		Set (fuelBar, "fuelRefilledDialog", Make ("FuelRefilledDialog", hud));
		Set (fuelBar, "fuelStationList", new GameObject[] { station });
		Set (fuelBar, "isUserFuelBar", true);

		GameController game = Make ("GameController").AddComponent<GameController> ();
		Dialogs dialogs = new Dialogs ();
		dialogs.timerText = Make ("TimerText", hud).AddComponent<Text> ();
		dialogs.coinsText = Make ("StarsText", hud).AddComponent<Text> ();
		dialogs.instructionOnLevelStart = true;
		dialogs.instructionText = Make ("InstructionText", Make ("InstructionPanel", hud, 0f, -250f)).AddComponent<Text> ();
		dialogs.levelComplete = Make ("LevelComplete", hud, active: false);
		Btn ("NextLevelButton", dialogs.levelComplete, game.NextLevel);
		dialogs.gameComplete = Make ("GameComplete", hud, active: false);
		Btn ("MenuButton", dialogs.gameComplete, game.MainMenu);
		List<GameObject> stars = new List<GameObject> ();
		// Stars 1 to 3 go under LevelComplete and 4 to 6 under GameComplete, all hidden. The list
		// keeps the order 1 to 6 for levelCompletionStars.
		for (int i = 1; i <= 6; i++) stars.Add (Make ("Star" + i, i <= 3 ? dialogs.levelComplete : dialogs.gameComplete, active: false));
		dialogs.levelFail = Make ("LevelFail", hud, active: false);
		Btn ("RetryButton", dialogs.levelFail, game.RetryLevel);
		Btn ("MainMenuButton", dialogs.levelFail, game.MainMenu);
		dialogs.reasonObject = Make ("FailReason", dialogs.levelFail, active: false);
		dialogs.levelFailReasonText = Make ("FailReasonText", dialogs.reasonObject).AddComponent<Text> ();
		dialogs.gamePause = Make ("PauseDialog", hud, active: false);
		Btn ("ResumeButton", dialogs.gamePause, game.ResumeGame);
		// On an object active from the start, so its Start (which sets timeScale to 1) has run
		// before the first pause.
		Settings (hud, dialogs.gamePause);
		dialogs.loadingScreen = Make ("LoadingScreen", hud, active: false);
		dialogs.watchVideoDialog = Make ("WatchVideoDialog", hud, active: false);
		Btn ("WatchVideoButton", dialogs.watchVideoDialog, game.WatchVideoOnClick);
		Btn ("CancelVideoButton", dialogs.watchVideoDialog, game.CancelTheWatchVideo);
		dialogs.noVideoIsAvailableDialog = Make ("NoVideoDialog", hud, active: false);
		dialogs.networkConnectionErrorDialog = Make ("NetworkErrorDialog", hud, active: false);
		Btn ("PauseButton", hud, game.PauseGame);
		// The extra-time button opens the watch-video dialog directly, without going through
		// GameController.
		Btn ("ExtraTimeButton", hud, () => dialogs.watchVideoDialog.SetActive (true));

		Sounds sounds = new Sounds ();
		sounds.countDown = Make ("CountDownSound", active: false);
		sounds.levelComplete = Make ("LevelCompleteSound", active: false);
		sounds.levelFail = Make ("LevelFailSound", active: false);
		sounds.backgroundLoops = new GameObject[] { Make ("BackgroundMusic") };

		GameObject levels = Make ("Levels");
		// The next level reloads this same scene.
		game.nextScene = GameScenes.GamePlay;
		game.previousScene = GameScenes.LevelSelection;
		// Index 0 is PlayerCar and index 1 is the second car. Level never sets
		// PrimaryPlayer.playerIndex, so both levels name player 0. Player hides each control set
		// through a new CanvasGroup.
		game.players = new PlayerList[] { Player (car, controls), Player (car2, controls2) };
		game.dialogs = dialogs;
		game.sounds = sounds;
		// Matches the two LevelDetail entries below.
		game.playableLevels = 2;
		game.levelDetail = new LevelDetail[] { Level1 (levels), Level2 (levels) };
		game.levelWinTime = 1f;
		game.levelFailTime = 1f;
		game.gameDebugging = new GameDebugging ();
		Set (game, "gameLevels", levels);
		Set (game, "fuelBarObject", fuelBarObject);
		Set (game, "levelCompletionStars", stars.ToArray ());
		Set (game, "showGameOverReson", true);
		Set (game, "isCarrier", true);
		Set (game, "isUseReward", true);

		// The tag is spelled "Pedestrain". The walker's target lies 10 units along x from it, and
		// its speed is 2.
		GameObject walker = Make ("Pedestrian", null, 15f, 0f, 10f, "Pedestrain");
		Box (walker, 1f, 2f, 1f, true);
		walker.AddComponent<Animator> ();
		Person person = walker.AddComponent<Person> ();
		Set (person, "targetPosition", Make ("PedestrianTarget", null, 25f, 0f, 10f).transform);
		Set (person, "speed", 2f);
		// Passenger and Water are bare tagged triggers with no scripts.
		Box (Make ("Passenger", null, -10f, 0f, 10f, "PickUp"), 1f, 2f, 1f, true);
		Box (Make ("Water", null, -20f, 0f, 40f, "Water"), 6f, 1f, 6f, true);
		Set (Make ("Door", null, -30f, 0f, 0f).AddComponent<DoorOpenByLeanTween> (), "ZAxisEndVal", 3f);
		GameObject hint = Make ("HintDialog", hud);
		hint.AddComponent<Image> ();
		hint.AddComponent<LeanTweenMove> ().YAxisEndVal = 300f;
		Set (Make ("TipDialog", hud).AddComponent<HideObject> (), "timeToHide", 3f);
		ITweenMovement marker = Make ("Marker", null, 0f, 3f, 20f).AddComponent<ITweenMovement> ();
		marker.movementAxis = ITweenMovement.AXIS.Y;
		Set (marker, "startPosition", 5f);
		Set (marker, "timeTake", 1f);
		Set (Make ("SplineLevelManager").AddComponent<SplineLevelManager> (), "splineArray", new GameObject[] { Make ("Spline1"), Make ("Spline2") });
	}

	/// <summary>Level 1: pickup bay, checkpoint, drop bay, two minutes.</summary>
	static LevelDetail Level1 (GameObject levels) {
		// Spawn at x 0, two minutes. Its objective children are made in the order pickup (z 20),
		// checkpoint (z 40), drop (z 60), with one LevelObjective each.
		LevelDetail level = Level ("Level1", levels, 0f, 2, 0);
		Bay ("PickupBay", level.objectiveParent, 0f, 20f, false, false);
		GameObject checkPoint = Make ("CheckPoint", level.objectiveParent, 0f, 0f, 40f);
		Box (checkPoint, 6f, 2f, 2f, true);
		checkPoint.AddComponent<CheckPoint> ();
		Bay ("DropBay", level.objectiveParent, 0f, 60f, true, false);
		level.levelObjectives = new LevelObjective[] { Objective (), Objective (), Objective () };
		return level;
	}

	/// <summary>Level 2: one parking-only bay, eight seconds, and its own Timer countdown.</summary>
	static LevelDetail Level2 (GameObject levels) {
		// The level object itself stays at the origin; only its spawn and bay sit at x 200, so
		// Level 2 lies beside Level 1 in the same world.
		LevelDetail level = Level ("Level2", levels, 200f, 0, 8);
		Bay ("ParkingBay", level.objectiveParent, 200f, 20f, false, true);
		GameObject timerHUD = Make ("TimerHUD", level.levelObject);
		// This Timer lives under the level object and writes its own HudTimerText, apart from the
		// dialogs' timerText.
		Set (timerHUD.AddComponent<Timer> (), "timerText", Make ("HudTimerText", timerHUD).AddComponent<Text> ());
		level.levelObjectives = new LevelObjective[] { Objective () };
		return level;
	}

	/// <summary>
	/// Spawn points go under a root object of their own, not under the level. Since the level and
	/// that root are at the origin, local positions here are world positions.
	/// </summary>
	static LevelDetail Level (string name, GameObject levels, float spawnX, int minutes, int seconds) {
		LevelDetail level = new LevelDetail ();
		level.levelObject = Make (name, levels);
		level.objectiveParent = Make (name + "Objectives", level.levelObject);
		level.primaryPlayer = new PrimaryPlayer ();
		level.primaryPlayer.spawnPoint = Make (name + "Spawn", Make (name + "SpawnPoints"), spawnX, 0f, 0f).transform;
		level.levelTimeSettings = new LevelTimeSettings ();
		level.levelTimeSettings.minutes = minutes;
		level.levelTimeSettings.seconds = seconds;
		return level;
	}

	static LevelObjective Objective () {
		LevelObjective objective = new LevelObjective ();
		// Every objective hides the previous one.
		objective.hidePreviousObjective = true;
		return objective;
	}

	static PlayerList Player (GameObject playerObject, GameObject controls) {
		PlayerList player = new PlayerList ();
		player.playerObject = playerObject;
		// A new CanvasGroup makes the controls invisible, non-interactable and transparent to
		// raycasts.
		player.playerControls = controls.AddComponent<CanvasGroup> ();
		player.playerControls.alpha = 0f;
		player.playerControls.interactable = player.playerControls.blocksRaycasts = false;
		return player;
	}

	/// <summary>A pickup, drop or parking-only bay: trigger, wheel markers, cargo, map icon.</summary>
	static void Bay (string name, GameObject parent, float x, float z, bool isDrop, bool isParkingOnly) {
		GameObject bay = Make (name, parent, x, 0f, z);
		Parking parking = bay.AddComponent<Parking> ();
		bl_MiniMapItem item = bay.AddComponent<bl_MiniMapItem> ();
		item.icon = Make (name + "Icon", bay);
		Set (parking, "blMiniMapItemObj", item);
		// Reads the static GameLogic, which GamePlay sets before making any level.
		Set (parking, "gameLogic", gameLogic);
		// The bay's cargo stands 4 units to its side on x.
		Set (parking, "materialObject", Make (name + "Cargo", bay, 4f, 0f, 0f));
		Set (parking, "indexNumber", 1);
		Set (parking, "isDrop", isDrop);
		Set (parking, "isParkingOnly", isParkingOnly);
		BayParts (parking, bay);
	}

	/// <summary>The parts a Parking and a FuelParking share, under the same field names.</summary>
	static void BayParts (MonoBehaviour bay, GameObject bayObject) {
		// The bay trigger, 6 × 2 × 8, is wider and longer than the car's 2 × 1.5 × 4 box. Fields
		// are set by name, so Parking and FuelParking must both declare each one.
		Box (bayObject, 6f, 2f, 8f, true);
		// Solid 1-unit marker boxes sit at the wheel offsets (-1, 0, 1.5) and (1, 0, -1.5).
		Set (bay, "parkingFL", Box (Make (bayObject.name + "MarkerFL", bayObject, -1f, 0f, 1.5f), 1f, 1f, 1f, false));
		Set (bay, "parkingRR", Box (Make (bayObject.name + "MarkerRR", bayObject, 1f, 0f, -1.5f), 1f, 1f, 1f, false));
		Set (bay, "playerPositionTarget", Make (bayObject.name + "Target", bayObject));
		Set (bay, "otherObjects", Make (bayObject.name + "Arrow", bayObject, 0f, 3f, 0f));
		// All bays and the station share one ring and circle.
		Set (bay, "parkingParent", parkingRing);
		Set (bay, "parkingCircle", parkingCircle);
	}

	/// <summary>An object under parent, at a local position, with a tag.</summary>
	static GameObject Make (string name, GameObject parent = null, float x = 0f, float y = 0f, float z = 0f, string tag = "Untagged", bool active = true) {
		GameObject gameObject = new GameObject (name);
		// The parent is set before the position, so x, y and z stay relative to the parent rather
		// than being shifted to keep a world position.
		if (parent != null) gameObject.transform.SetParent (parent.transform);
		gameObject.transform.localPosition = new Vector3 (x, y, z);
		gameObject.tag = tag;
		// An object made under an inactive parent is inactive in the hierarchy even when active is
		// true, as the stars under the hidden dialogs are.
		gameObject.SetActive (active);
		return gameObject;
	}

	/// <summary>
	/// Returns the collider so the caller can move its centre, as the car's does.
	/// </summary>
	static BoxCollider Box (GameObject gameObject, float x, float y, float z, bool isTrigger) {
		BoxCollider box = gameObject.AddComponent<BoxCollider> ();
		box.size = new Vector3 (x, y, z);
		box.isTrigger = isTrigger;
		return box;
	}

	static Button Btn (string name, GameObject parent, UnityAction onClick) {
		GameObject gameObject = Make (name, parent);
		gameObject.AddComponent<Image> ();
		Button button = gameObject.AddComponent<Button> ();
		if (onClick != null) button.onClick.AddListener (onClick);
		return button;
	}

	static Sprite[] Sprites (string plain, string selected) {
		// Blank sprites that carry only a name, plain first and selected second.
		return new Sprite[] { new Sprite (plain), new Sprite (selected) };
	}

	/// <summary>Sets a serialized field, private ones too, as the scene file does.</summary>
	public static void Set (object target, string field, object value) {
		// A private field declared only on a base class is not found. A name that is not found
		// gives null here, and SetValue then throws NullReferenceException.
		target.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue (target, value);
	}
}
