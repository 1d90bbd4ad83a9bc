/*
 * On click, sets the target frame rate to 33 if power saving is stored as on, else to 60.
 */
using UnityEngine;

public class NButtonFPS : MonoBehaviour {

	private void OnClick()
	{
		if(PlayerPrefsBase.GetBool("powerSave_enabled"))
		{
			Application.targetFrameRate = 33;
		}
		else
		{
			Application.targetFrameRate = 60;
		}
	}
}
