/*
 * While the achievements page or the credits are up, raises the label's depth by one every 0.2
 * seconds and wraps it from 50 back to 20, so its draw order keeps cycling.
 */
using UnityEngine;
using System.Collections;

public class FixUILabel : MonoBehaviour 
{
	private bool initialized = false;
	private IEnumerator Start()
	{
		UILabel labelToFix = GetComponent<UILabel>();
		initialized = true;
		while(true)
		{
			if(MenuSwitcher.statesEnum == MenuSwitcher.MENU_STATE.ACHIEVEMENTS || MenuSwitcher.isCreditsOpen)
			{
				labelToFix.depth++;
				if(labelToFix.depth >= 50)
				{
					labelToFix.depth = 20;
				}
			}
			yield return new WaitForSeconds(0.2f);
		}
	}
	private void OnEnable()
	{
		// Deactivating the object stops the loop. The flag skips the OnEnable that comes before
		// Start, and later enables restart the loop only while the credits are open.
		if(initialized && MenuSwitcher.isCreditsOpen)
		{
			StartCoroutine(Start());
		}
	}
}
