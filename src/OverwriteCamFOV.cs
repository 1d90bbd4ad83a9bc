/*
 * Adjusts the attached camera for 1.25 and 1.33 aspect ratios. A perspective camera gets a wider
 * field of view, and an orthographic one gets a larger size, with the optional slideCamera pinned
 * to 0.5.
 */
using UnityEngine;

public class OverwriteCamFOV : MonoBehaviour
{
	private float scrWidth;
	private float scrHeight;
	private float curScrProportion;
	private Camera uiCamera;
	public Camera slideCamera;
	void Awake()
	{
		scrHeight = Screen.height;
		scrWidth = Screen.width;
		curScrProportion = scrWidth/scrHeight;
		// Rounding to two decimals makes exact matches possible: 1024x768 gives 1.3333, which
		// becomes 1.33. Other ratios leave the cameras unchanged.
		curScrProportion = Mathf.Round(curScrProportion*100)/100; 
		uiCamera = gameObject.GetComponent<Camera>();
	}
	
	// Use this for initialization
	void Start ()
	{
		SetUpFOV();
	}
	void SetUpFOV()
	{
		
		if(curScrProportion == 1.25f) 
		{ 
			if(!uiCamera.orthographic)
				uiCamera.fieldOfView = 75f;
			else
			{
				uiCamera.orthographicSize = 0.88f;
				if(slideCamera!=null)
				
					slideCamera.orthographicSize = 0.5f;
			}
		}
		if(curScrProportion == 1.33f) 
		{ 
			if(!uiCamera.orthographic)
				uiCamera.fieldOfView = 70f;
			else
			{
				uiCamera.orthographicSize = 0.82f;
				if(slideCamera!=null)
					slideCamera.orthographicSize = 0.5f;
			}
		}
	}
}
