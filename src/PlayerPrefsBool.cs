using UnityEngine;
/// <summary>
/// Stores bools in PlayerPrefs as ints, 1 meaning true.
/// </summary>
public class PlayerPrefsBool
{
	 public static void SetBool(string name, bool booleanValue)
        {
            PlayerPrefs.SetInt(name, booleanValue ? 1 : 0);
        }
 
        public static bool GetBool(string name)
        {
            // Any stored value other than 1 reads as false, and a missing key reads as false too.
            return PlayerPrefs.GetInt(name) == 1;
        }
 
        /// <summary>
        /// Use this overload when a missing key should give something other than false.
        /// </summary>
        public static bool GetBool(string name, bool defaultValue)
        {
            if (PlayerPrefs.HasKey(name))
            {
                return GetBool(name);
            }
            else
                return defaultValue;
        }
}

/*
  Usage:

  1. PlayerPrefsBool.SetBool("SomeVariable", true); // to save

  2. PlayerPrefsBool.GetBool("SomeVariable"); // to get saved value

  3. PlayerPrefsBool.GetBool("SomeVariable", false); // to get saved value with default parameter

 */ 
