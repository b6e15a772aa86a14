using UnityEngine;

/// <summary>
/// The saved progress: stars collected and the highest unlocked level.
/// </summary>
public class GameSaveData {
	public static GameSaveData Instance = new GameSaveData ();

	public int Stars;
	public int unlockLevel;
}

/// <summary>
/// Reads and writes GameSaveData in PlayerPrefs; InAppLock sets the unlocked level to 1 on first
/// launch.
/// </summary>
public static class GameDataHelper {
	public static void LoadProgress() {
		GameSaveData.Instance.unlockLevel = PlayerPrefs.GetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK, 1);
		GameSaveData.Instance.Stars = PlayerPrefs.GetInt (AppConstants.STARS_KEY, 0);
	}

	public static void SaveProgress() {
		PlayerPrefs.SetInt (AppConstants.LEVEL_COUNTER_TO_UNLOCK, GameSaveData.Instance.unlockLevel);
		PlayerPrefs.SetInt (AppConstants.STARS_KEY, GameSaveData.Instance.Stars);
	}
}
