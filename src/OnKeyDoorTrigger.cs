/*
 * Runs a door that opens only when every key it needs has been collected, or for anyone holding
 * the golden key. Each frame CompareKeys latches which needed keys are held. LateUpdate then
 * blinks the light pair of each missing key, plays a denied sound once, and moves the doors
 * between local y 1.5 and 2.9 once access is granted. Static flags shared with other scripts drive
 * opening, closing and switching all lights off.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OnKeyDoorTrigger : MonoBehaviour
{
	Transform doorA;
	Transform doorB;
	/// <summary>
	/// Filled in Start as fixed pairs, with indices 0-1 red, 2-3 green, 4-5 blue and 6-7 silver;
	/// LateUpdate relies on this order.
	/// </summary>
	List<Transform> allLightsArray = new List<Transform>();
	Transform redLight_up,greenLight_up,blueLight_up,silverLight_up;
	Transform redLight_down,greenLight_down,blueLight_down,silverLight_down;
	
	public float doorOpenSpeed = 0.65f;
	public float waitSeconds = 0.6f;
	
	public static bool doorOpen;
	public static bool doorClose;
	public bool openThisDoor;
	public bool needRedKey,needBlueKey,needGreenKey,needYellowKey;
	
	/// <summary>
	/// Set true by CompareKeys once a needed key is held and never reset here.
	/// </summary>
	bool comparedRedKey,comparedBlueKey,comparedGreenKey,comparedYellowKey;
	
	public static bool accessDenied;
	public static bool playerEnterTrigger;
	/// <summary>
	/// Static, so every blinking key door follows the same on/off phase.
	/// </summary>
	static bool lightEnabled = true;
	public static bool allLightsOff;
	
	bool turnOfDisLite;
	/// <summary>
	/// Shared guard for AllLightsOFF and AllLightsON, so only one of them waits and switches lights
	/// at a time.
	/// </summary>
	bool isTurningOFF;
	// Use this for initialization
	
	void Start ()
	{
		// accessDenied is static, so each key door's Start re-arms the one-shot denied sound for
		// all of them.
		accessDenied = true;
		if(doorOpenSpeed<1)
			doorOpenSpeed = 1;
		doorA = transform.Find("Door_A");
		doorB = transform.Find("Door_B");
		
		allLightsArray.Add(redLight_up = transform.Find("l_red_up"));
		allLightsArray.Add(redLight_down = transform.Find("l_red_down"));
		
		allLightsArray.Add(greenLight_up = transform.Find("l_green_up"));
		allLightsArray.Add(greenLight_down = transform.Find("l_green_down"));
		
		allLightsArray.Add(blueLight_up = transform.Find("l_blue_up"));
		allLightsArray.Add(blueLight_down = transform.Find("l_blue_down"));
		
		allLightsArray.Add(silverLight_up = transform.Find("l_silver_up"));
		allLightsArray.Add(silverLight_down = transform.Find("l_silver_down"));
	}
	void Update()
	{
		// AllLightsOFF is started every frame during a crash; its isTurningOFF guard makes the
		// extra starts end at once.
		if(Player.playerCrashed)
		StartCoroutine(AllLightsOFF());
	}
	void LateUpdate(){
		// Runs first so the comparison further down sees keys picked up this frame.
		CompareKeys();
		if(Player.collidedGameObject == gameObject && playerEnterTrigger)
		{
			if(!InGameShop.GOLDEN_KEY)
			{
				if(needRedKey && !LevelLogic.gotRedKey)
				{
					// SoundEngine plays and clears flag 7 on its next LateUpdate; clearing
					// accessDenied keeps later frames and the other colours from queuing it again.
					if(accessDenied && !InGameShop.GOLDEN_KEY) {
						SoundEngine.soundManager[7]=true;
						accessDenied = false;
					}
					// While the key is missing, the pair is shown or hidden according to
					// lightEnabled, and a coroutine is started that flips the shared flag
					// waitSeconds later, which makes the pair blink.
					if(lightEnabled)
					{
						allLightsArray[0].gameObject.active = true;
						allLightsArray[1].gameObject.active = true;
						StartCoroutine(LiteDisable());
					}
					else if(!lightEnabled)
					{
						allLightsArray[0].gameObject.active = false;
						allLightsArray[1].gameObject.active = false;
						StartCoroutine(LiteEnable());
					}
					
				}
				else if(needRedKey && LevelLogic.gotRedKey){
					allLightsArray[0].gameObject.active = true;
					allLightsArray[1].gameObject.active = true;
				}
				
				
				if(needGreenKey && !LevelLogic.gotGreenKey)
				{
					if(accessDenied && !InGameShop.GOLDEN_KEY) {
						SoundEngine.soundManager[7]=true;
						accessDenied = false;
					}
					if(lightEnabled)
					{
						allLightsArray[2].gameObject.active = true;
						allLightsArray[3].gameObject.active = true;
						StartCoroutine(LiteDisable());
					}
					else if(!lightEnabled)
					{
						allLightsArray[2].gameObject.active = false;
						allLightsArray[3].gameObject.active = false;
						StartCoroutine(LiteEnable());
					}
				}
				else if(needGreenKey && LevelLogic.gotGreenKey){
					allLightsArray[2].gameObject.active = true;
					allLightsArray[3].gameObject.active = true;
				}
				
				if(needBlueKey && !LevelLogic.gotBlueKey)
				{
					if(accessDenied && !InGameShop.GOLDEN_KEY) {
						SoundEngine.soundManager[7]=true;
						accessDenied = false;
					}
					if(lightEnabled)
					{
						allLightsArray[4].gameObject.active = true;
						allLightsArray[5].gameObject.active = true;
						StartCoroutine(LiteDisable());
					}
					else if(!lightEnabled)
					{
						allLightsArray[4].gameObject.active = false;
						allLightsArray[5].gameObject.active = false;
						StartCoroutine(LiteEnable());
					}
				}
				else if(needBlueKey && LevelLogic.gotBlueKey){
					allLightsArray[4].gameObject.active = true;
					allLightsArray[5].gameObject.active = true;
				}
				
				// needYellowKey is tested against gotSilverKey and drives the silver pair at
				// indices 6 and 7.
				if(needYellowKey && !LevelLogic.gotSilverKey)
				{
					if(accessDenied && !InGameShop.GOLDEN_KEY) {
						SoundEngine.soundManager[7]=true;
						accessDenied = false;
					}
					if(lightEnabled)
					{
						allLightsArray[6].gameObject.active = true;
						allLightsArray[7].gameObject.active = true;
						StartCoroutine(LiteDisable());
					}
					else if(!lightEnabled)
					{
						allLightsArray[6].gameObject.active = false;
						allLightsArray[7].gameObject.active = false;
						StartCoroutine(LiteEnable());
					}
				}
				else if(needYellowKey && LevelLogic.gotSilverKey){
					allLightsArray[6].gameObject.active = true;
					allLightsArray[7].gameObject.active = true;
				}
			}
			
			// With the golden key all eight lights come on after 0.5 seconds; clearing
			// playerEnterTrigger keeps this from restarting until the flag is set again.
			if(InGameShop.GOLDEN_KEY && playerEnterTrigger) {
				StartCoroutine(AllLightsON());
				playerEnterTrigger=false;
			}
		}
		
		// The golden key lets the door answer doorOpen and doorClose without any coloured keys;
		// openThisDoor is honoured only in the branch below.
		if(InGameShop.GOLDEN_KEY)
		{
			if(doorOpen && gameObject == Player.collidedGameObject)
			{
				if(doorA.transform.localPosition.y<=2.9f)
				{
					doorA.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
					doorB.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
				}
			}
			if(doorClose)
			{
				if(doorA.transform.localPosition.y>=1.5f)
				{
					doorA.transform.Translate(-Vector3.forward*doorOpenSpeed*Time.deltaTime);
					doorB.transform.Translate(-Vector3.forward*doorOpenSpeed*Time.deltaTime);
				}
			}
		}
		// Unneeded keys keep their compared flag false and needed ones turn true only when held,
		// so all four pairs match only when every required key is held. For example, a door
		// needing red and blue with only red held compares needBlueKey true against
		// comparedBlueKey false, and the doors stay put.
		if(needRedKey==comparedRedKey && needGreenKey==comparedGreenKey && needBlueKey==comparedBlueKey && needYellowKey==comparedYellowKey && !InGameShop.GOLDEN_KEY)
		{
			if(doorOpen && gameObject == Player.collidedGameObject)
			{
				if(doorA.transform.localPosition.y<=2.9f)
				{
					doorA.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
					doorB.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
				}
			}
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
				if(doorA.transform.localPosition.y<=2.9f)
				{
					doorA.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
					doorB.transform.Translate(Vector3.forward*doorOpenSpeed*Time.deltaTime);
				}
			}
		}
		// allLightsOff is static, so one request darkens every key door, and AllLightsOFF clears
		// it after 0.5 seconds.
		if(allLightsOff)
			StartCoroutine(AllLightsOFF());
	}
	 // Compare keys, and decide if we can keep going forward or lock the doors
	void CompareKeys()
	{
		// The flag is set only when the key is both needed and held; a held key this door does not
		// need leaves it false.
		if(needRedKey==LevelLogic.gotRedKey && LevelLogic.gotRedKey)
			comparedRedKey=true;
		if(needGreenKey==LevelLogic.gotGreenKey && LevelLogic.gotGreenKey)
			comparedGreenKey=true;
		if(needBlueKey==LevelLogic.gotBlueKey && LevelLogic.gotBlueKey)
			comparedBlueKey=true;
		if(needYellowKey==LevelLogic.gotSilverKey && LevelLogic.gotSilverKey)
			comparedYellowKey=true;
	}
	IEnumerator LiteDisable()
	{
		yield return new WaitForSeconds (waitSeconds);
		lightEnabled = false;
	}
	IEnumerator LiteEnable()
	{
		yield return new WaitForSeconds (waitSeconds);
		lightEnabled = true;
	}
	IEnumerator AllLightsOFF()
	{
		// A call arriving while either coroutine is waiting exits at once, so repeated starts do
		// not stack.
		if(isTurningOFF)
			yield break;
		isTurningOFF = true;
		yield return new WaitForSeconds (0.5f);
		for(int i=0;i<allLightsArray.Count;i++)
			allLightsArray[i].gameObject.SetActive(false);
		allLightsOff = false;
		isTurningOFF = false;
	}
	/// <summary>
	/// Used for the golden key: after 0.5 seconds every light is switched on, and allLightsOff is
	/// left untouched.
	/// </summary>
	IEnumerator AllLightsON()
	{
		if(isTurningOFF)
			yield break;
		isTurningOFF = true;
		yield return new WaitForSeconds (0.5f);
		for(int i=0;i<allLightsArray.Count;i++)
			allLightsArray[i].gameObject.SetActive(true);
		isTurningOFF = false;
	}
}
