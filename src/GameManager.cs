using UnityEngine;

public enum GAMESTATE {
	GAMEPLAYSTART_STATE,
	LEVELSELECTION_STATE
}

public enum MODE {
	carrierMode
}

/// <summary>
/// Scene names, in build order.
/// </summary>
public enum GameScenes {
	MainMenu,
	LevelSelection,
	GamePlay
}

/// <summary>
/// Session state shared by every scene: the chosen level and player, the objectives left and the
/// level's result, and the control and sound settings.
/// </summary>
public class GameManager : Singleton<GameManager> {
	public GAMESTATE gamestate;
	public MODE gameMode;
	public bool sessionStatus;
	public bool initialized;
	public int currentLevel;
	public int currentPlayer;
	public int objectives;
	public string gameStatus;
	public string gameFailReason;
	public bool gameWin;
	public bool fuelOutIndication;
	public bool canPickUp;
	public bool isSteering;
	public bool isTilt;
	public bool soundOff;
	public GameObject mainCamera;

	/// <summary>
	/// One objective fewer, then the scene's GameController checks for the win.
	/// </summary>
	public void TaskComplete() {
		objectives--;
		FindObjectOfType<GameController> ().LevelCheck ();
	}

	public void GameLoose(int reasonIndex) {
		gameStatus = "Loose";
		FindObjectOfType<GameController> ().LevelCheck (reasonIndex);
	}

	public bool CheckNetworkConnection() {
		return Application.internetReachability != NetworkReachability.NotReachable;
	}
}
