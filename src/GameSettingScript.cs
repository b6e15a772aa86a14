/*
 * Settings panel that chooses one of three control schemes and toggles sound. The scheme is stored
 * as two flags on GameManager: steering, tilt, or both false for arrows. Each choice sets the
 * flags, asks the Player in the "GamePlay" scene to switch controls, then gives the chosen button
 * sprite 1 and the other two sprite 0. Start resets timeScale and draws the buttons from the
 * stored flags. The sound toggle flips soundOff and applies it to the global AudioListener.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// In each sprite array, index 0 is the unselected look and index 1 the selected one; for sound, 0
/// means on and 1 means off.
/// </summary>
[System.Serializable]
public class gameSettingUI {
	[Separator("Sound")]
	public Sprite[] soundOnOffSprite;
	public Button soundBtn;

	[Separator("Arrow")]
	public Sprite[] arrowSprite;
	public Button arrowBtn;

	[Separator("Tilt")]
	public Sprite[] tiltSprite;
	public Button tiltBtn;

	[Separator("Steering")]
	public Sprite[] steeringSprite;
	public Button steeringBtn;
}

public class GameSettingScript: MonoBehaviour {

	[SerializeField]
	gameSettingUI gameSettingUI;
	
	void Start() {
		Time.timeScale = 1;
		ControlsSprite ();
	}

	void Update() {

	}

	public void SteeringSelected() {
		Singleton<GameManager>.Instance.isSteering = true;
		Singleton<GameManager>.Instance.isTilt 	= false;
		// Outside the gameplay scene there is no Player to update; the flags are read later.
		if (SceneManager.GetActiveScene ().name.Equals ("GamePlay")) {
			print ("Enter in game play scene");
			FindObjectOfType<Player> ().Switchcontrols ();
		}
		SelectedButton (gameSettingUI.steeringBtn, gameSettingUI.steeringSprite[1], gameSettingUI.arrowBtn, gameSettingUI.arrowSprite[0], gameSettingUI.tiltBtn, gameSettingUI.tiltSprite[0]);
	}

	public void ArrowSelected() {
		Singleton<GameManager>.Instance.isTilt 	= false;
		Singleton<GameManager>.Instance.isSteering= false;
		if (SceneManager.GetActiveScene ().name.Equals ("GamePlay")) {
			print ("Enter in game play scene");
			FindObjectOfType<Player> ().Switchcontrols ();
		}
		SelectedButton (gameSettingUI.arrowBtn, gameSettingUI.arrowSprite[1], gameSettingUI.steeringBtn, gameSettingUI.steeringSprite[0], gameSettingUI.tiltBtn, gameSettingUI.tiltSprite[0]);
	}

	public void TiltSelected() {
		Singleton<GameManager>.Instance.isTilt = true;
		Singleton<GameManager>.Instance.isSteering = false;
		if (SceneManager.GetActiveScene ().name.Equals ("GamePlay")) {
			print ("Enter in game play scene");
			FindObjectOfType<Player> ().Switchcontrols ();
		}
		SelectedButton (gameSettingUI.tiltBtn, gameSettingUI.tiltSprite[1], gameSettingUI.steeringBtn, gameSettingUI.steeringSprite[0], gameSettingUI.arrowBtn, gameSettingUI.arrowSprite[0]);
	}

	/// <summary>
	/// Example: with sound off, the flag becomes false, the sprite becomes 0 and the listener is
	/// unpaused.
	/// </summary>
	public void SoundOnOffMethod() {
		if (Singleton<GameManager>.Instance.soundOff) {
			Singleton<GameManager>.Instance.soundOff = false;
			ChangeSprite (gameSettingUI.soundBtn, gameSettingUI.soundOnOffSprite [0]);
		} else {
			ChangeSprite (gameSettingUI.soundBtn, gameSettingUI.soundOnOffSprite [1]);
			Singleton<GameManager>.Instance.soundOff = true;
		}
		GameSoundState ();
		
	}

	void ChangeSprite(Button currentButton, Sprite spriteToChange) {
		currentButton.GetComponent<Image> ().sprite = spriteToChange;
	}

	void SelectedButton(Button selectedButton, Sprite selectedSprite, Button unselectButton1, Sprite unselectedSprite1, Button unselectButton2, Sprite unselectedSprite2) {
		ChangeSprite (selectedButton, selectedSprite);
		ChangeSprite (unselectButton1, unselectedSprite1);
		ChangeSprite (unselectButton2, unselectedSprite2);
	}

	/// <summary>
	/// Static, so it needs no panel instance; it copies the manager's flag to AudioListener.pause.
	/// </summary>
	public static void GameSoundState() {
		if (Singleton<GameManager>.Instance.soundOff) {
			AudioListener.pause = true;
		} else {
			AudioListener.pause = false;
		}
	}

	/// <summary>
	/// All three buttons are reset first; tilt wins if both flags are set, and arrows is the
	/// default when neither is.
	/// </summary>
	void ControlsSprite() {
		ChangeSprite (gameSettingUI.arrowBtn, gameSettingUI.arrowSprite [0]);
		ChangeSprite (gameSettingUI.steeringBtn, gameSettingUI.steeringSprite [0]);
		ChangeSprite (gameSettingUI.tiltBtn, gameSettingUI.tiltSprite [0]);

		if (Singleton<GameManager>.Instance.isTilt) {
			ChangeSprite (gameSettingUI.tiltBtn, gameSettingUI.tiltSprite [1]);
		} else if (Singleton<GameManager>.Instance.isSteering) {
			ChangeSprite (gameSettingUI.steeringBtn, gameSettingUI.steeringSprite [1]);
		} else {
			ChangeSprite (gameSettingUI.arrowBtn, gameSettingUI.arrowSprite [1]);
		}
	}
}
