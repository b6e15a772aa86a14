/*
 * Plays level 1 with Commands strings and checks two things. Fuel drains, raises its alert below
 * half and refills at a station while the level clock stands still. Door, marker, pedestrian and
 * minimap icon move or hide when messages are sent, and only the current level's spline exists.
 * Waits add up, so each assertion depends on every wait before it in its method.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class FuelAndSceneryTests : GameTest {
	[Fact]
	public void FuelDrainsAlertsBelowHalfAndRefillsAtAStation () {
		PlayLevel (1);
		// The 56 s drained before the retry must not carry over: 2.5 + 4.5 s after the retry the
		// fill is expected back at 0.98.
		Run ("wait 56", "send GameController RetryLevel", "wait 2.5");
		// A second FuelBar gets its own fill and dialog, yet later checks read only FuelFill, so
		// the game's bar must stay unaffected by it.
		FuelBar shopBar = new GameObject ("ShopFuelBar").AddComponent<FuelBar> ();
		Scenes.Set (shopBar, "fuelImageFill", shopBar.gameObject.AddComponent<Image> ());
		Scenes.Set (shopBar, "fuelRefilledDialog", new GameObject ("ShopRefilledDialog"));
		Run ("wait 4.5");
		Assert.Equal (0.98f, Get<Image> ("FuelFill").fillAmount, 3);
		Run ("wait 50");
		// 50 s more takes the fill below half and sets the manager's out-of-fuel flag.
		Assert.True (Get<Image> ("FuelFill").fillAmount < 0.5f);
		Assert.True (Manager.fuelOutIndication);
		Run ("wait 3");
		Assert.Equal (400f, Find ("FuelAlert").GetComponent<RectTransform> ().anchoredPosition.y);
		Run ("wait 2");
		Assert.StartsWith ("you are running out of fuel", Get<Text> ("FuelAlertText").text);

		// These drives reach the station, whose trigger must still be enabled before the final
		// drive onto it.
		Run ("drive PlayerCar 20 0 1", "wait 2", "drive PlayerCar 20 -10 0", "wait 5");
		Assert.True (Get<BoxCollider> ("FuelStation").enabled);
		Run ("drive PlayerCar 20 0 1");
		Assert.True (GameController.isTimerPaused);
		// The clock text is kept so it can be shown unchanged 7.5 s later, while the refill runs.
		string clock = Get<Text> ("TimerText").text;
		Run ("wait 5");
		Assert.True (Get<Image> ("ParkingCircle").fillAmount > 0.5f);
		Run ("wait 2.5");
		Assert.Equal (clock, Get<Text> ("TimerText").text);
		Run ("wait 1.5");
		Assert.True (Get<Image> ("FuelFill").fillAmount > 0.98f);
		Assert.True (Find ("FuelRefilledDialog").activeSelf);
		Assert.False (GameController.isTimerPaused);
		// After one refill the station's collider is expected off.
		Assert.False (Get<BoxCollider> ("FuelStation").enabled);
	}

	[Fact]
	public void SceneryMovesHidesAndKeepsTheCurrentLevelsSpline () {
		PlayLevel (1);
		Assert.True (Get<Image> ("HintDialog").color.a < 1f);
		Run ("send Door DoorOpen", "wait 2.1");
		Assert.Equal (3f, Find ("Door").transform.localPosition.z, 3);
		Run ("send Door DoorClose", "wait 2.1");
		Assert.Equal (0f, Find ("Door").transform.localPosition.z, 3);

		Assert.False (Find ("TipDialog").activeSelf);
		Assert.False (Find ("HintDialog").activeSelf);
		Assert.Equal (0f, Find ("HintDialog").GetComponent<RectTransform> ().anchoredPosition.y);
		Assert.True (Exists ("Spline1"));
		Assert.False (Exists ("Spline2"));

		Transform marker = Find ("Marker").transform;
		// Low starts above and high below any expected height, so the first sample sets both; 20
		// samples 0.1 s apart cover 2 s of bobbing, which must span from under 3.2 to over 4.8.
		float low = 10f, high = 0f;
		for (int i = 0; i < 20; i++) {
			Run ("wait 0.1");
			low = System.Math.Min (low, marker.localPosition.y);
			high = System.Math.Max (high, marker.localPosition.y);
		}
		Assert.True (low < 3.2f && high > 4.8f);

		Run ("send Pedestrian set_IsWalk true", "wait 2");
		Transform walker = Find ("Pedestrian").transform;
		// After 2 s of walking the pedestrian is expected near x 19, facing +x, with Walk as its
		// last trigger.
		Assert.Equal (19f, walker.position.x, 1);
		Assert.True (walker.forward.x > 0.99f);
		Assert.Equal ("Walk", Get<Animator> ("Pedestrian").lastTrigger);

		Run ("send FuelStation HideMiniMapItem");
		Assert.False (Find ("FuelStationIcon").activeSelf);
		Run ("send FuelStation ShowMiniMapItem");
		Assert.True (Find ("FuelStationIcon").activeSelf);
	}
}
