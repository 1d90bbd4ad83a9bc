using UnityEngine;

public class MenuButtons : MonoBehaviour
{
	/// <summary>
	/// Set before the menu loads (the outro does) to have the menu theme played.
	/// </summary>
	public static bool menuMusic;
	
	void Update()
	{
		if(menuMusic)
		{
			SoundEngine.musicManager[0] = true;
			menuMusic = false;
		}
	}
}
