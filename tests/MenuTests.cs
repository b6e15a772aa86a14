/*
 * Checks the menus, loading a level only where needed: first-launch prefs and progress kept across
 * launches, level selection with its locks, back and Escape, and the control and sound settings
 * with their button sprites. Controls chosen in the main menu are checked again after PlayLevel,
 * where they reach RCC_Settings.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
	[Fact]
	public void FirstLaunchUnlocksLevelOneAndALaterLaunchKeepsProgress () {
		Assert.True (PlayerPrefsBool.GetBool (AppConstants.IS_FIRST_TIME));
		// An empty prefs file yields the first-time flag and only level 1 unlocked.
		Assert.Equal (1, PlayerPrefs.GetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK));

		PlayerPrefs.SetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK, 2);
		// Launch reuses the same prefs file, so the counter of 2 written before it survives and
		// makes Level2Button interactable.
		Launch ();
		Assert.Equal (2, PlayerPrefs.GetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK));
		Run ("load LevelSelection", "wait 0.1");
		Assert.True (Get<Button> ("Level2Button").interactable);
	}

	[Fact]
	public void LevelSelectionLoadsTheChosenLevelAndGoesBack () {
		Run ("load LevelSelection", "wait 0.1");
		Assert.True (Find ("Level2Lock").activeSelf);
		Assert.False (Find ("Level1Lock").activeSelf);

		Run ("click Level1Button", "wait 0.04");
		Assert.Equal (1, Manager.currentLevel);
		Assert.True (Manager.sessionStatus);
		// 0.04 s after the click the level is chosen and the loading bar is partway; by 0.14 s
		// GamePlay is active.
		Assert.InRange (Get<Image> ("LoadingSlider").fillAmount, 0.1f, 0.9f);
		Run ("wait 0.1");
		Assert.Equal ("GamePlay", SceneManager.GetActiveScene ().name);

		Run ("load LevelSelection", "wait 0.1", "click BackButton", "wait 0.02");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
		// Escape is expected to act like the back button.
		Run ("load LevelSelection", "wait 0.1", "key Escape", "wait 0.02");
		Assert.Equal ("MainMenu", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void LockedLevelButtonRefusesItsClick () {
		Run ("load LevelSelection", "wait 0.1", "click Level2Button", "wait 0.5");
		Assert.Equal ("LevelSelection", SceneManager.GetActiveScene ().name);
		// Clicking a locked level leaves the scene unchanged and currentLevel at 0.
		Assert.Equal (0, Manager.currentLevel);
	}

	[Fact]
	public void ControlsSettingMarksTheButtonAndSwitchesTheCarsSteering () {
		Run ("click SteeringButton");
		Assert.True (Manager.isSteering);
		Assert.Equal ("SteeringSelected", Get<Image> ("SteeringButton").sprite.name);
		Assert.Equal ("Arrow", Get<Image> ("ArrowButton").sprite.name);

		PlayLevel (1);
		// Steering chosen in the main menu carries into the level as steering-wheel input; tilt
		// chosen from the pause menu turns the accelerometer on and the wheel off, and arrows turn
		// the accelerometer off again.
		Assert.True (RCC_Settings.Instance.useSteeringWheelForSteering);
		Run ("click PauseButton", "click TiltButton");
		Assert.True (Manager.isTilt);
		Assert.True (RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.False (RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.Equal ("TiltSelected", Get<Image> ("TiltButton").sprite.name);
		Run ("click ArrowButton");
		Assert.False (RCC_Settings.Instance.useAccelerometerForSteering);
		Assert.Equal ("ArrowSelected", Get<Image> ("ArrowButton").sprite.name);
	}

	[Fact]
	public void SoundSettingFlipsTheFlagTheSpriteAndTheListener () {
		Run ("click SoundButton");
		// One click sets soundOff and pauses the listener; a second click undoes both and restores
		// the SoundOn sprite.
		Assert.True (Manager.soundOff);
		Assert.True (AudioListener.pause);
		Assert.Equal ("SoundOff", Get<Image> ("SoundButton").sprite.name);
		Run ("click SoundButton");
		Assert.False (Manager.soundOff);
		Assert.False (AudioListener.pause);
		Assert.Equal ("SoundOn", Get<Image> ("SoundButton").sprite.name);
	}
}
