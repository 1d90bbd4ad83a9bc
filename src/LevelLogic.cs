/*
 * Runs per-level setup and progress tracking for a scene. Awake resets the static counters and key
 * flags shared with other scripts and measures the screen aspect. Start then finds containers,
 * lasers, keys and shields by tag, restyles keys and shields as coins when golden upgrades are
 * active, shows the level hint, applies difficulty and logs the level start. Each frame, Update
 * advances the level timer and hides keys whose static got-flags other code has set. Once
 * collected containers reach the level total, Update starts WFS, which flags the move to the next
 * level and removes this component.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Parse;
using SmartLocalization;

public class LevelLogic : MonoBehaviour {
	
	public enum DIFFICULTY {EASY, NORMAL, HARD};
	
	/// <summary>
	/// In story mode, levels up to this index show no level hint in Start.
	/// </summary>
	public static int STORYLINE_CAP_LVL = 5;
	
	public const float DEF_SCR_PROPORTION = 1.67f;
	
	/// <summary>
	/// Screen width over height rounded to two decimals in Awake; for example, 1920x1080 gives
	/// 1.7777, then round(177.77) = 178, then 1.78.
	/// </summary>
	public static float CUR_SCR_PROPORTION;
	
	
	/// <summary>
	/// Because these counters are static, Awake zeroes this one and containersCollected each time a
	/// level loads. Container.Hide increments containersGot, and Update compares
	/// containersCollected with containersInLevel.
	/// </summary>
	public static int containersGot = 0;
	public static int containersCollected = 0;
	public static bool LEVEL_STARTED;
	public static DIFFICULTY difficulty = DIFFICULTY.EASY;
	
	public static bool DEBUG_WINDOW = false;
	
	static string difficultyEasy_string;
	static string difficultyNormal_string;
	static string difficultyHard_string;
	
	public static float distanceModifier;
	
	public static float TRACK_TIME;

	public float cameraDistance;
	
	/// <summary>
	/// Counted once in Start. A count of zero means Update treats the level as complete on its
	/// first frame, since 0 &gt;= 0.
	/// </summary>
	public static int containersInLevel;
	GameObject[] containersInLvlArray;
	

	GameObject redKey;
	GameObject blueKey;
	GameObject greenKey;
	GameObject silverKey;


	public static bool gotRedKey = false;
	public static bool gotBlueKey = false;
	public static bool gotGreenKey = false;
	public static bool gotSilverKey = false;

	/// <summary>
	/// Per-instance guards, so Keys deactivates each key object only once after its static got-flag
	/// turns true. The yellow flag guards the silver key.
	/// </summary>
	bool redKeyCollected = false;
	bool blueKeyCollected = false;
	bool greenKeyCollected = false;
	bool yellowKeyCollected = false;

	public static GameObject[] redLasers;
	public static GameObject[] greenLasers;
	public static GameObject[] blueLasers;

	HintEngine hintEngine;

	/// <summary>
	/// Level timer, advanced in Update only while stopTime is false; stopTime also freezes
	/// CannonPress motion.
	/// </summary>
	public static float timeSinceStart;
	public static bool stopTime;
	public bool hideSensors;
	public bool hideBetaSig;

	private static bool isDisplaySleepTweeked;
	
	List<GameObject> allShieldInLevel = new List<GameObject>();
	public static GameObject redShieldObj, greenShieldObj, blueShieldObj;

	List<GameObject> allKeysInLevel = new List<GameObject>();

	/// <summary>
	/// Holds 36 flags, all false at start.
	/// </summary>
	public static List<bool> unlockedAchieves = new List<bool> { false, false, false, false, false, false, false, false, false,
																 false, false, false, false, false, false, false, false, false, 
																 false, false, false, false, false, false, false, false, false,
		 														 false, false, false, false, false, false, false, false, false};

	float scrWidth;
	float scrHeight;

	public static bool VISUAL_EFFECTS = true;

	GameObject mapBackground;

	bool runInBackGround = true;

	SmartLocalization.LanguageManager langMan;

	void Awake () {

		// Keeps the game updating when the application loses focus.
		Application.runInBackground = runInBackGround;

		scrHeight = Screen.height;
		scrWidth = Screen.width;
		CUR_SCR_PROPORTION = (scrWidth / scrHeight);
		CUR_SCR_PROPORTION = (Mathf.Round((CUR_SCR_PROPORTION * 100f))) / 100f;

		// Statics outlive scene loads, so the counters and key flags are reset here before this
		// level's Start logic runs.
		containersGot = 0;
		containersCollected = 0;

		gotRedKey = false;
		gotBlueKey = false;
		gotGreenKey = false;
		gotSilverKey = false;

		redKeyCollected = false;
		blueKeyCollected = false;
		greenKeyCollected = false;
		yellowKeyCollected = false;

		
	}

	
	void Start () {


		langMan = LanguageManager.Instance;

		

		// Applies the stored locale before GetTextValue is used for the hint below.
		langMan.ChangeLanguage(NLocalization.LOCALE_LANG);
		
		timeSinceStart = 0f;
		stopTime = false;
		
		LEVEL_STARTED = true;
		
		
		if (Player.playerRigidbody == null && Preload.DEBUG){
			
			Debug.Log("*** Player NULL!");
			
		}
		// Counted once here; containers added or removed later do not change containersInLevel.
		containersInLvlArray = GameObject.FindGameObjectsWithTag("Container");
		containersInLevel = containersInLvlArray.Length;


		/// Camera visible distance
		distanceModifier = cameraDistance;


		redLasers = GameObject.FindGameObjectsWithTag("RedLaser");

		greenLasers = GameObject.FindGameObjectsWithTag("GreenLaser");

		blueLasers = GameObject.FindGameObjectsWithTag("BlueLaser");


		redKey = GameObject.FindGameObjectWithTag("RedKey");
		greenKey = GameObject.FindGameObjectWithTag("GreenKey");
		blueKey = GameObject.FindGameObjectWithTag("BlueKey");
		silverKey = GameObject.FindGameObjectWithTag("SilverKey");

		redShieldObj = GameObject.FindGameObjectWithTag("RedShield");
		greenShieldObj = GameObject.FindGameObjectWithTag("GreenShield");
		blueShieldObj = GameObject.FindGameObjectWithTag("BlueShield");


		// These calls must follow the tag searches above, because both methods work on the key and
		// shield references those searches fill.
		OnGoldenKey();
		OnGoldenShield();

		// Example: in story mode with a cap of 5, level 5 shows no hint and level 6 does. Outside
		// story mode every level shows it.
		if (!Preload.STORYMODE || Application.loadedLevel > STORYLINE_CAP_LVL){
		
			hintEngine = GameObject.Find("_GUI (3D)/Camera/Anchor/Panel GUI").GetComponent<HintEngine>();
			hintEngine.SetHint(true, langMan.GetTextValue("InGame.Level") + Application.loadedLevel + " ...");
		}
		
		InGameGUI.HIDE_SENSORS = hideSensors;
		InGameGUI.HIDE_BETA = hideBetaSig;
		
		// Difficulty is applied only to scene indices below 22; the same bound gates the Escape
		// pause in Update.
		if (Application.loadedLevel < 22){
			Difficulty ();
		}
		if (Preload.DEBUG){
			Debug.Log ("*** Level: " + Application.loadedLevel);
			
			Debug.Log ("*** Difficulty: " + difficulty);
			
			Debug.Log ("*** Running on: " + Application.platform);
			Debug.Log ("*** Language: " + Application.systemLanguage);
			
			Debug.Log ("*** Screen Prop: " + CUR_SCR_PROPORTION);
			
		}
		
		
		
		// Start events are sent only when the loaded index differs from Preload.CUR_LEVEL, so
		// reloading the same level does not send them again.
		if (Application.loadedLevel != Preload.CUR_LEVEL){
			
			NParseEvent.OnLevel("Start");
			
			NUnityAnalyticsEvent.OnLevelStart ();
			
			Preload.CUR_LEVEL = Application.loadedLevel;
		}
		
		
		
		
	}
	
	void Update () {
		
		if (!stopTime){
			
			timeSinceStart += 1f * Time.deltaTime;
		}
		
		// WFS destroys this component after its 0.5 s wait, which ends these Update checks.
		if (containersCollected >= containersInLevel){
			
			StartCoroutine (WFS ());
			
		}
		
		Keys ();
		
		// Escape pauses only during play on indices below 22, and it loads the menu on top of the
		// level.
		if (Input.GetKeyDown(KeyCode.Escape)){
			if (Application.loadedLevel < 22 && Player.state == Player.STATE.IN_GAME){

				Player.state = Player.STATE.PAUSE;
				Application.LoadLevelAdditive("_Menu");
			}
		}
		
		
	}

	void Keys(){

		if (gotRedKey & !redKeyCollected){
			redKey.gameObject.active = false;
			redKeyCollected = true;
		}

		if (gotGreenKey & !greenKeyCollected){
			greenKey.gameObject.active = false;
			greenKeyCollected = true;
		}

		if (gotBlueKey & !blueKeyCollected){
			blueKey.gameObject.active = false;
			blueKeyCollected = true;
		}

		if (gotSilverKey & !yellowKeyCollected){
			silverKey.active = false;
			yellowKeyCollected = true;
		}

	}

	/// <summary>
	/// PlayerPrefs holds the difficulty label with a colour tag prefix. A missing or unknown value
	/// matches no case and keeps the current difficulty, whose physics settings are then applied
	/// below.
	/// </summary>
	public static void Difficulty(){
		switch (PlayerPrefs.GetString ("difficulty_level")){
			
		case "[FFFF00]EASY":
			
			difficulty = DIFFICULTY.EASY;
			
			break;
			
		case "[00FF00]NORMAL":
			
			difficulty = DIFFICULTY.NORMAL;
			
			break;
			
		case "[FF0000]HARD":
			
			difficulty = DIFFICULTY.HARD;
			
			break;
			
		}

		switch (difficulty){

		case DIFFICULTY.EASY:

			Player.shipSpeed = -0.12f;
			Player.playerRigidbody.drag = 1f;
			Player.playerRigidbody.useGravity = false;
			
			AirPropeller.airSpeed = 0.04f;
			Magnetto.magnetSpeed = 0.04f;
			
			break;

		case DIFFICULTY.NORMAL:

			Player.shipSpeed = -0.12f;
			Player.playerRigidbody.drag = 0.5f;
			Player.playerRigidbody.useGravity = true;
			
			AirPropeller.airSpeed = 0.08f;
			Magnetto.magnetSpeed = 0.06f;

			break;

		case DIFFICULTY.HARD:

			// Hard halves the ship speed of the other modes and is the only mode that also sets
			// the rigidbody mass.
			Player.shipSpeed = -0.06f;
			Player.playerRigidbody.drag = 0.25f;
			Player.playerRigidbody.mass = 0.0125f;
			Player.playerRigidbody.useGravity = true;
			
			AirPropeller.airSpeed = 0.1f;
			Magnetto.magnetSpeed = 0.08f;
			
			break;
			
		}
	}
	
	IEnumerator WFS(){
		
		yield return new WaitForSeconds(0.5f);
		
		InGameGUI.gotoNextLevel = true;

		// GetFloat returns 0 for a missing key, so the next level's points entry is seeded with 10
		// only if it is unset or zero, and is then saved.
		if (PlayerPrefs.GetFloat ("total_points_in_lvl_" + (Application.loadedLevel + 1)) == 0f){
			PlayerPrefs.SetFloat ("total_points_in_lvl_" + (Application.loadedLevel + 1), 10.0f);
			PlayerPrefs.Save();
		}
		
		if (Preload.DEBUG){
			
			Debug.Log ("*** Going to the next level...");
			
		}
		// Destroys only this component, not its GameObject, which stops Update and Keys.
		Destroy(this);
	}


	/// <summary>
	/// When the golden shield is owned, each shield found by tag becomes a coin: it gets the coin
	/// texture, the Coin tag, yellow particles and a coin material on its Glow child. Shield
	/// colours absent from the level are skipped.
	/// </summary>
	public void OnGoldenShield(){
		
		
		if (Player.shield == Player.SHIELD.GOLDEN_SHIELD){
			
			if (redShieldObj != null){
				allShieldInLevel.Add(redShieldObj);
			}
			
			if (greenShieldObj != null){
				allShieldInLevel.Add(greenShieldObj);
			}
			
			if (blueShieldObj != null){
				allShieldInLevel.Add(blueShieldObj);
			}
			
			if (allShieldInLevel.Count > 0){
				for (int i = 0; i < allShieldInLevel.Count; i++){
					allShieldInLevel[i].GetComponent<Renderer>().material.mainTexture = (Resources.Load ("Materials/Coin", typeof(Texture2D)) as Texture2D);
					
					allShieldInLevel[i].tag = "Coin";
					
					ParticleSystem ps = allShieldInLevel[i].GetComponentInChildren<ParticleSystem>();
					
					ps.startColor = Color.yellow;
					
					GameObject glowObj = allShieldInLevel [i].transform.FindChild ("Glow").gameObject;
					
					glowObj.GetComponent<Renderer> ().material = Resources.Load ("Materials/mCoin", typeof(Material)) as Material;
					glowObj.transform.localScale = new Vector3 (3.3f, 3.3f, 3.3f);
					glowObj.transform.localPosition = new Vector3 (0.22f, -0.1f, -0.65f);
					
					
				}
			}
			
			
		}
		
	}
	
	/// <summary>
	/// Applies the same coin conversion to the keys when InGameShop.GOLDEN_KEY is set, and also
	/// scales each key to 10/3 ≈ 3.33 on every axis.
	/// </summary>
	public void OnGoldenKey(){
		
		if (InGameShop.GOLDEN_KEY){
			
			if (redKey != null){
				allKeysInLevel.Add(redKey);
			}
			
			if (greenKey != null){
				allKeysInLevel.Add(greenKey);
			}
			
			if (blueKey != null){
				allKeysInLevel.Add(blueKey);
			}
			
			if (silverKey != null){
				allKeysInLevel.Add(silverKey);
			}
			
			
			if (allKeysInLevel.Count > 0){
				
				for (int i = 0; i < allKeysInLevel.Count; i++){

					allKeysInLevel[i].transform.localScale = new Vector3(10.0f/3.0f, 10.0f/3.0f, 10.0f/3.0f);
					
					allKeysInLevel[i].GetComponent<Renderer>().material.mainTexture = (Resources.Load ("Materials/Coin", typeof(Texture2D)) as Texture2D);
					
					allKeysInLevel[i].tag = "Coin";
					
					ParticleSystem ps = allKeysInLevel[i].GetComponentInChildren<ParticleSystem>();
					
					ps.startColor = Color.yellow;
					
					GameObject glowObj = allKeysInLevel [i].transform.FindChild ("Glow").gameObject;
					
					glowObj.GetComponent<Renderer> ().material = Resources.Load ("Materials/mCoin", typeof(Material)) as Material;
					glowObj.transform.localScale = new Vector3 (3.3f, 3.3f, 3.3f);
					// The glow offset mirrors the shield version, with the x and z signs flipped.
					glowObj.transform.localPosition = new Vector3 (-0.22f, -0.1f, 0.65f);
					
					
				}
			}
			
		}
		
	}
	
}
