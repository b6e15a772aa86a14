/*
 * Checks a level from spawn to finish: what appears at start, how a parking bay fills its ring and
 * completes an objective, cargo pickup and drop under a fade, the checkpoint, stars and unlock
 * saved on a win, and the passenger pickup permission. Level 1 starts with three objectives, which
 * fall to two after the pickup, one after the checkpoint and zero after the drop. Level 2 is won
 * by its parking bay alone.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest {
	[Fact]
	public void LevelStartKeepsTheChosenLevelAndSpawnsTheCar () {
		PlayLevel (1);
		Assert.False (Exists ("Level2"));
		Assert.False (Exists ("Level2SpawnPoints"));
		GameObject car = Find ("PlayerCar");
		Assert.True (car.activeSelf);
		// The car is expected exactly at Level1Spawn, with the pickup bay shown and the checkpoint
		// and drop bay still hidden.
		Assert.Equal (Find ("Level1Spawn").transform.position, car.transform.position);
		Assert.Equal (1f, Get<CanvasGroup> ("Controls").alpha);
		Assert.True (Find ("PickupBay").activeInHierarchy);
		Assert.False (Find ("CheckPoint").activeInHierarchy);
		Assert.False (Find ("DropBay").activeInHierarchy);
		Assert.Equal ("0", Get<Text> ("StarsText").text);
		// 1:58 here and 1:54 after 4 s more shows the clock running from the start.
		Assert.Equal ("1:58", Get<Text> ("TimerText").text);
		Assert.Same (car, Get<bl_MiniMap> ("MiniMap").m_Target);
		Run ("wait 4");
		Assert.StartsWith ("follow the indicator", Get<Text> ("InstructionText").text);
		Assert.Equal ("1:54", Get<Text> ("TimerText").text);
	}

	[Fact]
	public void ParkingOnlyBayFillsTheRingThenClosesAndCompletesAnObjective () {
		PlayLevel (2);
		Run ("drive PlayerCar 200 20 1");
		Assert.True (Find ("ParkingRing").activeSelf);
		Run ("wait 2");
		// Two seconds into parking the ring is partly filled; by 3.6 s it has completed, disabling
		// the bay's collider and hiding the ring and icon.
		Assert.InRange (Get<Image> ("ParkingCircle").fillAmount, 0.1f, 0.9f);
		Run ("wait 1.6");
		Assert.Equal (0, Manager.objectives);
		Assert.False (Get<BoxCollider> ("ParkingBay").enabled);
		Assert.False (Find ("ParkingRing").activeSelf);
		Assert.False (Find ("ParkingBayIcon").activeSelf);
	}

	[Fact]
	public void ParkWithoutBothWheelsOnTheMarkersDoesNotFillTheRing () {
		PlayLevel (1);
		// The ring shows at -2, 23, yet after 5 s it is still empty and all three objectives
		// remain.
		Run ("drive PlayerCar -2 23 1", "wait 5");
		Assert.True (Find ("ParkingRing").activeSelf);
		Assert.Equal (0f, Get<Image> ("ParkingCircle").fillAmount);
		Assert.Equal (3, Manager.objectives);
	}

	[Fact]
	public void PickupAndDropMoveTheCargoUnderAFade () {
		PlayLevel (1);
		// Leaving the bay after 2 s, before the swap ends, must keep three objectives and leave
		// the car where it was driven.
		Run ("drive PlayerCar 0 20 1", "wait 2", "drive PlayerCar 0 5 0", "wait 5");
		Assert.Equal (3, Manager.objectives);
		Assert.Equal (5f, Find ("PlayerCar").transform.position.z);

		Run ("drive PlayerCar 0 20 1", "wait 4");
		RCC_CarControllerV3 car = Get<RCC_CarControllerV3> ("PlayerCar");
		// 4 s after re-entering, control is taken and the body made kinematic; 1.5 s later the
		// screen is fully faded and the cargo is on the car; 4 s after that the fade is gone and
		// control returns.
		Assert.False (car.canControl);
		Assert.True (Get<Rigidbody> ("PlayerCar").isKinematic);
		Run ("wait 1.5");
		Assert.Equal (1f, Get<Image> ("ScreenFader").color.a);
		Assert.True (Find ("CarCargo1").activeSelf);
		Assert.False (Find ("PickupBayCargo").activeSelf);
		Run ("wait 4");
		Assert.Equal (0f, Get<Image> ("ScreenFader").color.a);
		Assert.Equal (2, Manager.objectives);
		Assert.True (car.canControl);
		Assert.True (Find ("Controls").activeSelf);

		Run ("drive PlayerCar 0 40 1", "wait 2", "drive PlayerCar 0 60 1", "wait 9");
		Assert.True (Find ("DropBayCargo").activeSelf);
		Assert.False (Find ("CarCargo1").activeSelf);
		Assert.Equal (0, Manager.objectives);
		// After the drop, control is not handed back.
		Assert.False (car.canControl);
	}

	[Fact]
	public void CheckPointCompletesItsObjectiveAndShowsTheNextFinishPoint () {
		PlayLevel (1);
		Pickup ();
		Assert.False (Find ("DropBay").activeInHierarchy);
		Run ("drive PlayerCar 0 40 1");
		Assert.Equal (1, Manager.objectives);
		Assert.True (Find ("DropBay").activeInHierarchy);
		Assert.False (Find ("CheckPoint").activeInHierarchy);
	}

	[Fact]
	public void WinningTheLastLevelShowsGameCompleteAndSavesUnlockAndStars () {
		PlayLevel (2);
		Run ("drive PlayerCar 200 20 1", "wait 5");
		// Winning level 2 shows GameComplete instead of LevelComplete with Star4, and saves an
		// unlock counter of 3 and one star.
		Assert.True (Manager.gameWin);
		Assert.True (Find ("GameComplete").activeSelf);
		Assert.False (Find ("LevelComplete").activeSelf);
		Assert.True (Find ("Star4").activeSelf);
		Assert.Equal (3, PlayerPrefs.GetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK));
		Assert.Equal (1, PlayerPrefs.GetInt (AppConstants.STARS_KEY));
	}

	/// <summary>Level 1 has two minutes; waiting before the last drop leaves less time.</summary>
	[Theory]
	[InlineData (0, 3)]
	[InlineData (50, 2)]
	[InlineData (75, 1)]
	public void StarsFollowTheTimeLeft (int delay, int stars) {
		PlayLevel (1);
		Pickup ();
		// The delay lengthens the wait between checkpoint and drop, so delays of 0, 50 and 75 s
		// leave less time and give 3, 2 and 1 stars.
		Run ("drive PlayerCar 0 40 1", "wait " + (2 + delay), "drive PlayerCar 0 60 1", "wait 12");
		Assert.True (Find ("LevelComplete").activeSelf);
		Assert.Equal (stars, PlayerPrefs.GetInt (AppConstants.STARS_KEY));
		Assert.Equal (2, PlayerPrefs.GetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK));
		// Star i is expected active exactly when i is at most the star count, e.g. 2 stars shows
		// Star1 and Star2 only.
		for (int i = 1; i <= 3; i++) Assert.Equal (i <= stars, Find ("Star" + i).activeSelf);
	}

	[Fact]
	public void PassengerIsPickedUpAfterAParkButLeavingABayClearsThePermission () {
		PlayLevel (1);
		Pickup ();
		Assert.True (Manager.canPickUp);
		// Driving to 57 and back to 45 after the checkpoint leaves a bay, which clears canPickUp.
		Run ("drive PlayerCar 0 40 1", "wait 2", "drive PlayerCar 0 57 1", "drive PlayerCar 0 45 1");
		Assert.False (Manager.canPickUp);

		// Launch keeps the prefs file, so level 1 is replayed on a fresh engine.
		Launch ();
		PlayLevel (1);
		Pickup ();
		// The drive to -10, 10 that fails level 1 with "You Kill the Passenger" before any pickup
		// here, after the pickup, takes the passenger in: it is hidden and the level has no
		// status.
		Run ("drive PlayerCar -10 10 1", "wait 2");
		Assert.False (Find ("Passenger").activeSelf);
		Assert.Null (Manager.gameStatus);
	}
}
