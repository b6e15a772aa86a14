using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A countdown of its own, starting at 100 and ticking every 0.1 seconds of scaled time after a 2
/// second delay.
/// </summary>
public class Timer : MonoBehaviour {

	[Header("Timer Text")]
	[SerializeField]
	Text timerText;

	GAMESTATE gameState;
	[HideInInspector]
	public bool isTimerPause;

	int minutes;
	int seconds;

	float levelTimer = 100;

	void Awake() {
		isTimerPause = false;
		Time.timeScale = 1;
	}

	void OnEnable() {

	}

	void OnDisable() {

	}

	// Use this for initialization
	void Start () {
		InvokeRepeating ("TimeCounter", 2f, 0.1f);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void TimeCounter() {
		if (!isTimerPause) {
			// gameState is never set in this class, so it keeps the enum's default value.
			if (levelTimer > 0 && gameState == GAMESTATE.GAMEPLAYSTART_STATE && Singleton <GameManager>.Instance.objectives > 0) {
				levelTimer--;

				minutes = (int)levelTimer / 60;
				seconds = (int)levelTimer % 60;

				timerText.text = string.Format ("{0:00}:{1:00}", minutes, seconds);
			} else if (levelTimer == 0 && gameState == GAMESTATE.GAMEPLAYSTART_STATE && Singleton <GameManager>.Instance.objectives > 0) {
				Singleton<GameManager>.Instance.gameFailReason = "your time is up";
				Singleton <GameManager>.Instance.gameStatus = "asdas";
				// Stops the countdown so the level fails once, not on every tick.
				CancelInvoke ("TimeCounter");
				Singleton <GameManager>.Instance.GameLoose(0);
			}
		}
	}

	public float LevelTimer {
		get {
			return levelTimer;
		}
		set {
			levelTimer = value;
		}
	}
}
