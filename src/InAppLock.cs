/*
 * Marks the first launch in player preferences and sets the level-unlock counter to one.
 */
using UnityEngine;

public class InAppLock : MonoBehaviour {

	// Use this for initialization
	void Start () {
	

		if(!PlayerPrefsBool.GetBool(AppConstants.IS_FIRST_TIME, false)){
			PlayerPrefsBool.SetBool(AppConstants.IS_FIRST_TIME,true);
			PlayerPrefs.SetInt(AppConstants.LEVEL_COUNTER_TO_UNLOCK,1);
		}

	}


}
