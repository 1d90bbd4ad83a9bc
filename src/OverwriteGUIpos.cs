/*
 * Sets the UIRoot's manualHeight for 1.25 and 1.33 screens, using the aspect ratio rounded to two
 * decimals as in Awake.
 */
using UnityEngine;

[AddComponentMenu("RallaDor/OverwriteGUIpos")]
public class OverwriteGUIpos : MonoBehaviour
{
	private float scrWidth;
	private float scrHeight;
	private float curScrProportion;
	private UIRoot uiRoot;
	void Awake()
	{
		scrHeight = Screen.height;
		scrWidth = Screen.width;
		curScrProportion = scrWidth/scrHeight;
		curScrProportion = Mathf.Round(curScrProportion*100)/100; 
		uiRoot = gameObject.GetComponent<UIRoot>();
	}
	
	// Use this for initialization
	void Start ()
	{
		SetUpProportions();
	}
	void SetUpProportions()
	{
		// 1.25 gets 1530 and 1.33 gets 1280; any other ratio keeps the UIRoot's own setting.
		if(curScrProportion == 1.25f) 
		{ 
			uiRoot.manualHeight = 1530;
		} 
		if(curScrProportion == 1.33f) 
		{
			uiRoot.manualHeight = 1280;
		}   

	}
}
