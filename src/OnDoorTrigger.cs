/*
 * Slides two child doors, Door_A and Door_B, open or shut a little each frame. Opening is driven
 * by the shared doorOpen flag and by this door's own openThisDoor, and closing by the shared
 * doorClose flag.
 */
using UnityEngine;

public class OnDoorTrigger : MonoBehaviour
{
	Transform doorA;
	Transform doorB;
	public static bool doorOpen = false;
	public static bool doorClose;
	public float doorOpenSpeed = 0.65f;
	float spreadRange = 3.3f;
	public bool openThisDoor;
	public bool smallDoor;
	// Use this for initialization
	void Start ()
	{
		// Speeds under 1 are raised to 1, so the default 0.65 moves 1 unit per second.
		if(doorOpenSpeed<1)
			doorOpenSpeed = 1;
		doorA = transform.Find("Door_A");
		doorB = transform.Find("Door_B");
		if(smallDoor)
			spreadRange=2.9f;
	}
	
	void LateUpdate ()
	{
		// doorOpen is static and shared, so only the door equal to Player.collidedGameObject
		// answers it, while doorClose below moves every door at once.
		if(doorOpen && gameObject == Player.collidedGameObject)
		{
			if(doorA.transform.localPosition.y<=spreadRange)
			{
				doorA.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
				doorB.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
			}
		}
		// Opening stops once Door_A's local y passes spreadRange and closing once it drops below
		// 1.5; Door_B has no bound of its own and moves in step.
		if(doorClose)
		{
			if(doorA.transform.localPosition.y>=1.5f)
			{
				doorA.transform.Translate(-Vector3.forward*doorOpenSpeed*Time.deltaTime);
				doorB.transform.Translate(-Vector3.forward*doorOpenSpeed*Time.deltaTime);
			}
		}
		// Open the door from the patrol
		if(openThisDoor)
		{
			if(doorA.transform.localPosition.y<=spreadRange)
			{
				doorA.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
				doorB.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
			}
		}
	}
}
