/*
 * Checks GameController after a level starts: how each fail is reported, pause and resume, retry,
 * next level and main menu, the extra-time video with and without network, the timer text reaching
 * zero, the front wheel's turn with speed, and switching cars. Each method begins with PlayLevel,
 * so its waits count from the same starting point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameControllerTests : GameTest {
	/// <summary>
	/// Each row gives a level, one command that ends it and the reason text expected: level 2 fails
	/// after 6.5 s with no reason, while level 1 fails on hitting the pedestrian or passenger, on a
	/// drive to -20, 40, or after 107 s of fuel drain.
	/// </summary>
	[Theory]
	[InlineData (2, "wait 6.5", "")]
	[InlineData (1, "drive PlayerCar 15 10 1", "You Kill the Pedestrian")]
	[InlineData (1, "drive PlayerCar -10 10 1", "You Kill the Passenger")]
	[InlineData (1, "drive PlayerCar -20 40 1", "")]
	[InlineData (1, "wait 107", "Ran Out of Fuel")]
	public void FailShowsTheDialogWithItsReason (int level, string command, string reason) {
		PlayLevel (level);
		Run (command);
		// gameStatus is "Loose" at once, but the fail dialog is expected only after 1.1 s more.
		Assert.Equal ("Loose", Manager.gameStatus);
		Run ("wait 1.1");
		Assert.True (Find ("LevelFail").activeSelf);
		Assert.True (Find ("FailReason").activeSelf);
		// A null reason text counts as empty, so rows with "" accept either.
		Assert.Equal (reason, Get<Text> ("FailReasonText").text ?? "");
	}

	[Fact]
	public void PauseResumeRetryNextLevelAndMainMenu () {
		PlayLevel (1);
		Run ("click PauseButton", "wait 0.1");
		Assert.True (Find ("PauseDialog").activeSelf);
		// Pausing sets timeScale to 0.0001 rather than zero and pauses the AudioListener; resuming
		// restores 1 and unpauses.
		Assert.Equal (0.0001f, Time.timeScale);
		Assert.True (AudioListener.pause);
		Run ("click ResumeButton");
		Assert.False (Find ("PauseDialog").activeSelf);
		Assert.Equal (1f, Time.timeScale);
		Assert.False (AudioListener.pause);

		GameController first = UnityEngine.Object.FindObjectOfType<GameController> ();
		Run ("send GameController RetryLevel");
		Assert.True (Find ("LoadingScreen").activeSelf);
		Run ("wait 0.1");
		// Unity's bool conversion of an Object is false once it is destroyed, so the retry must
		// replace the old GameController within 0.1 s.
		Assert.False (first);
		Assert.True (Exists ("Level1"));

		Run ("send GameController NextLevel", "wait 0.1");
		Assert.Equal (2, Manager.currentLevel);
		Assert.True (Exists ("Level2"));
		Assert.False (Exists ("Level1"));

		Run ("send GameController MainMenu", "wait 0.1");
		// MainMenu is expected to land on the LevelSelection scene.
		Assert.Equal ("LevelSelection", SceneManager.GetActiveScene ().name);
	}

	[Fact]
	public void WatchingAVideoAddsAMinuteAndCancellingFails () {
		PlayLevel (1);
		Run ("click ExtraTimeButton", "net off", "click WatchVideoButton");
		Assert.True (Find ("NetworkErrorDialog").activeSelf);
		Run ("net on", "click WatchVideoButton");
		Assert.False (Find ("WatchVideoDialog").activeSelf);
		Assert.False (Find ("NetworkErrorDialog").activeSelf);
		Run ("wait 3");
		// Level 1 shows 1:58 when play begins; one minute added and 3 s gone gives 1:58 + 1:00 -
		// 0:03 = 2:55.
		Assert.Equal ("2:55", Get<Text> ("TimerText").text);

		// Cancelling the video fails the level with the time-up reason.
		Run ("click ExtraTimeButton", "click CancelVideoButton", "wait 1.1");
		Assert.True (Find ("LevelFail").activeSelf);
		Assert.Equal ("your time is up", Get<Text> ("FailReasonText").text);
	}

	[Fact]
	public void TimerCountsDownInItsTextAndFailsAtZero () {
		PlayLevel (2);
		Run ("click ExtraTimeButton", "click WatchVideoButton", "wait 1");
		Assert.Equal ("01:26", Get<Text> ("HudTimerText").text);
		string log = Log ("wait 12");
		Assert.Equal ("00:00", Get<Text> ("HudTimerText").text);
		Assert.Equal ("Loose", Manager.gameStatus);
		Assert.Equal ("your time is up", Manager.gameFailReason);
		// Exactly one "Enter in Game Over" line may be logged, so a timer held at 00:00 must enter
		// game over only once.
		Assert.Single (System.Text.RegularExpressions.Regex.Matches (log, "Enter in Game Over"));
	}

	[Fact]
	public void WheelTurnsOneWayOrTheOtherWithTheCarsSpeed () {
		PlayLevel (1);
		Transform wheel = Find ("WheelFL").transform;
		Quaternion still = wheel.localRotation;
		Run ("wait 1");
		Assert.Equal (still, wheel.localRotation);
		Run ("click GasButton", "drive PlayerCar 0 1 1");
		// A forward y of -0.5 to -0.7 shows the wheel turned while the car drives on gas; after
		// braking and another drive it is expected back near level, within 0.05.
		Assert.InRange ((wheel.localRotation * Vector3.forward).y, -0.7f, -0.5f);
		Run ("click BrakeButton", "drive PlayerCar 0 2 1");
		Assert.InRange ((wheel.localRotation * Vector3.forward).y, -0.05f, 0.05f);
	}

	[Fact]
	public void SwitchPlayerMovesTheControlsAndRefusesABadIndex () {
		PlayLevel (1);
		Run ("send GameController SwitchPlayer 1");
		Assert.Equal (1, Manager.currentPlayer);
		Assert.True (Find ("PlayerCar2").activeSelf);
		Assert.Equal (0f, Get<CanvasGroup> ("Controls").alpha);
		Assert.Equal (1f, Get<CanvasGroup> ("Controls2").alpha);
		Assert.True (Get<CanvasGroup> ("Controls2").interactable);

		// An index with no car logs this error and leaves the current player and control alphas
		// unchanged.
		Assert.Contains ("ERROR: Player at index #5 does not exist.", Log ("send GameController SwitchPlayer 5"));
		Assert.Equal (1, Manager.currentPlayer);
		Assert.Equal (1f, Get<CanvasGroup> ("Controls2").alpha);
	}
}
