/*
 * Static audio and gender settings; all three default to false.
 */
using UnityEngine;

public class SettingsPrefs
{
	public static bool sfxState = false;
	
	public static bool musicState;
	public static bool selectedGender;
}
