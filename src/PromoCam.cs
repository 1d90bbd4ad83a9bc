/*
 * While GetTrigger.enterTrigger is set, stops CameraScrolling, widens the orthographic size by
 * 0.05 per frame until it reaches about 6.5, and drifts the camera while x < 37 and y < 31. Start
 * sets Player.rotateSpeed to -4.
 */
using UnityEngine;

public class PromoCam : MonoBehaviour {
	
	private CameraScrolling cameraScrolling;
	
	void Start () 
	{
		cameraScrolling = this.GetComponent<CameraScrolling>();
		Player.rotateSpeed = -4;
	}
	
	
	void Update () 
	{
		if(GetTrigger.enterTrigger)
		{
			cameraScrolling.enabled = false;
			
			if(this.GetComponent<Camera>().orthographicSize < 6.5f)
			{
				this.GetComponent<Camera>().orthographicSize += 0.05f;
			}
		
			if(this.transform.position.x < 37.0f)
			{
				if(this.transform.position.y < 31.0f)
				{
					this.transform.Translate(new Vector3(37.0f,0f,0f) * (Time.fixedDeltaTime/10.0f));
					this.transform.Translate(new Vector3(37.0f,30f,0f) * (Time.fixedDeltaTime/10.0f));
				}
			}
		}
	}
}
