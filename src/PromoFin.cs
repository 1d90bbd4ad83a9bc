/*
 * Runs a camera shot around a door. Start resets the door flag and marks one container as got.
 * Update switches off five lasers one by one when turnOffLasers is set, lights eight lamps once
 * containersCollected equals 1, then tells the door to open every frame. It also zooms the camera
 * in while GetTrigger.enterTrigger holds.
 */
using UnityEngine;
using System.Collections;

public class PromoFin : MonoBehaviour {
	
	public GameObject[] lasers;
	public GameObject[] lights;
	public GameObject door;
	private OnKeyDoorTrigger doorScript;
	private CameraScrolling cameraScrolling;
	public static bool turnOffLasers = false;
	public static bool timeToOpen = false;
	private bool doorsOpened = false;
	
	
	void Start ()
	{
		doorScript = door.GetComponent<OnKeyDoorTrigger>();
		// The static outlives the scene: each shot opens its door anew.
		timeToOpen = false;
		cameraScrolling = this.GetComponent<CameraScrolling>();
		Player.rotateSpeed = -4;
		LevelLogic.containersGot = 1;
	}
	
	
	void Update ()
	{
		// Consumed on read, so each setting of the flag runs LasersOFF once; lasers needs at least
		// five entries.
		if(turnOffLasers)
		{
			turnOffLasers = false;
			StartCoroutine(LasersOFF(0.3f));
		}
		
		// doorsOpened keeps the light sequence to a single run even if the count stays at 1.
		if(LevelLogic.containersCollected == 1 && doorsOpened == false)
		{
			doorsOpened = true;
			StartCoroutine(OpenDoor(0.2f));
		}
		
		if(timeToOpen)
			doorScript.openThisDoor = true;
		
		// Shrinks by fixedDeltaTime/1.1 per frame, e.g. 0.02/1.1 ≈ 0.018. The check comes before
		// the step, so the size ends just under 3.8, which then disables CameraScrolling.
		if(GetTrigger.enterTrigger && this.GetComponent<Camera>().orthographicSize >= 3.8f)
		{
			this.GetComponent<Camera>().orthographicSize -= (Time.fixedDeltaTime/1.1f);
		}
		
		if(this.GetComponent<Camera>().orthographicSize < 3.8f)
		{
			cameraScrolling.enabled = false;
		}
	}
												   
	IEnumerator LasersOFF(float _time)
	{
		lasers[0].gameObject.SetActive(false);
		yield return new WaitForSeconds(_time);
		lasers[1].gameObject.SetActive(false);
		yield return new WaitForSeconds(_time);
		lasers[2].gameObject.SetActive(false);
		yield return new WaitForSeconds(_time);
		lasers[3].gameObject.SetActive(false);
		yield return new WaitForSeconds(_time);
		lasers[4].gameObject.SetActive(false);
	}
	
	IEnumerator OpenDoor(float _time)
	{
		// Lamps light 0, 7, 1, 6, 2, 5, 3, 4, pairing the array's ends toward the middle, 0.2 s
		// apart. timeToOpen is set after the eighth wait, about 1.6 s in.
		lights[0].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		lights[7].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		lights[1].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		lights[6].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		lights[2].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		lights[5].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		lights[3].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		lights[4].gameObject.SetActive(true);
		yield return new WaitForSeconds(_time);
		
		timeToOpen = true;
	}
}
