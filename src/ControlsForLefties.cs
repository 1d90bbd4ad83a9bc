using UnityEngine;

public class ControlsForLefties
{
	/// <summary>
	/// Read from the "lefty" pref each time, so a change in the options applies at once.
	/// </summary>
	public static bool isRightHanded
	{
		get { return !PlayerPrefsBase.GetBool("lefty"); }
	}
}
