using UnityEngine;

public class VisualEffects
{
	/// <summary>
	/// Read from the "bloom" pref each time, so a change in the options applies at once.
	/// </summary>
	public static bool EFFECTS_BLOOM
	{
		get { return PlayerPrefsBase.GetBool("bloom"); }
	}
}
