using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A player vehicle and the controls shown while it is driven.
/// </summary>
[System.Serializable]
public class PlayerList {
	public GameObject playerObject;
	public CanvasGroup playerControls;
}

[System.Serializable]
public class Dialogs {
	public Text timerText;
	public Text coinsText;
	public bool instructionOnLevelStart;
	public Text instructionText;
	public GameObject levelComplete;
	public GameObject gameComplete;
	public GameObject levelFail;
	public GameObject reasonObject;
	public Text levelFailReasonText;
	public GameObject gamePause;
	public GameObject loadingScreen;
	public GameObject watchVideoDialog;
	public GameObject noVideoIsAvailableDialog;
	public GameObject networkConnectionErrorDialog;
}

[System.Serializable]
public class Sounds {
	public GameObject countDown;
	public GameObject levelComplete;
	public GameObject levelFail;
	public GameObject[] backgroundLoops;
}

/// <summary>
/// One level: its root object, the player it starts with, its objectives (bound in order to the
/// children of objectiveParent) and its time.
/// </summary>
[System.Serializable]
public class LevelDetail {
	public GameObject levelObject;
	public PrimaryPlayer primaryPlayer;
	public GameObject objectiveParent;
	public LevelObjective[] levelObjectives;
	public LevelTimeSettings levelTimeSettings;
}

[System.Serializable]
public class PrimaryPlayer {
	public int playerIndex;
	public Transform spawnPoint;
}

[System.Serializable]
public class LevelObjective {
	[HideInInspector]
	public GameObject finishPoint;
	public bool hidePreviousObjective;
}

[System.Serializable]
public class LevelTimeSettings {
	public int minutes;
	public int seconds;
	public bool timePaused;
}

/// <summary>
/// Shown in the inspector while playing, to follow the level.
/// </summary>
[System.Serializable]
public class GameDebugging {
	public int objectivesLeft;
	public int levelTime;
}
