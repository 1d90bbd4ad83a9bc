/*
 * Drives the ship from per-frame key input and from the physics callbacks, which all funnel into
 * Touch and switch on the other object's tag. Landing is held by hand: Land records a resting spot
 * and Update pins the ship there until it lifts. Landing on a normal platform starts LoadDiscs,
 * and touching the start platform with discs runs Deliver. Crash stops the ship, drops discs and
 * shield, and starts Respawn, which returns it to the pose saved in Start. Results leave through
 * statics and one-shot flags, so Awake resets them before Start lands the ship.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// The ship: flight keys, contacts by the other collider's tag, discs loaded from platforms and
/// delivered at the start platform, crash and respawn. Other scripts read its statics.
/// </summary>
public class Player : MonoBehaviour {

	public enum STATE {PLAY, IN_GAME, PAUSE, SCOUT, CRASH, UPGRADE};
	public enum SHIELD {NO_SHIELD, RED_SHIELD, GREEN_SHIELD, BLUE_SHIELD, GOLDEN_SHIELD};

	public static STATE state = STATE.PLAY;
	public static SHIELD shield = SHIELD.NO_SHIELD;

	public static Rigidbody playerRigidbody;
	public static GameObject collidedGameObject;

	/// <summary>
	/// Engine pushes along local down times this value, so -0.12 gives a force of 0.12 along the
	/// ship's local up on each thrusting frame.
	/// </summary>
	public static float shipSpeed = -0.12f;
	/// <summary>
	/// Degrees per frame of a held arrow key; at 60 frames a second that is 180 degrees a second.
	/// </summary>
	public static float rotateSpeed = 3f;
	public static bool allowRotation = true;
	public static bool canFly;
	public static bool engineSoundPlay;

	public static bool isPlayerDead;
	public static bool playerCrashed;
	public static int shipCrashedTimes;

	/// <summary>
	/// Raised by Update every frame the ship is inside the matching volume, not only on entry.
	/// </summary>
	public static bool enterAirTrigger;
	public static bool enterMagnetTrigger;
	public static bool enterAirRotator_left;
	public static bool enterAirRotator_right;

	public static bool collideMagnetto;
	public static bool collideRotator;
	public static bool collideStartPlatWithDisc;
	public static bool collideRedLaser;
	public static bool collideGreenLaser;
	public static bool collideBlueLaser;

	public static RaycastHit rightRaycast;
	public static RaycastHit leftRaycast;
	public static bool hideRightContainer;
	public static bool hideLeftContainer;
	public static bool newDiscGET;

	// Physics.DefaultRaycastLayers: every layer but Ignore Raycast, where the ship's own box sits.
	const int RAY_LAYERS = ~(1 << 2);

	public float discReach = 3f;
	public float loadTime = 1f;
	public float respawnTime = 2f;

	Vector3 startPos;
	Quaternion startRot;
	/// <summary>
	/// True while the ship rests on a platform; Update then holds it at landPos, and landedOn names
	/// that platform for LoadDiscs.
	/// </summary>
	bool landed;
	Vector3 landPos;
	GameObject startPlatform;
	GameObject landedOn;
	/// <summary>
	/// Non-null only while the ship is inside a volume of that tag; Update turns them into the
	/// static flags.
	/// </summary>
	GameObject airTrigger, magnetTrigger, rotatorLeft, rotatorRight;

	void Awake () {
		playerRigidbody = GetComponent<Rigidbody>();

		// Statics outlive the scene, so every level starts from a clean ship.
		shipCrashedTimes = 0;
		rotateSpeed = 3f;
		playerCrashed = false;
		isPlayerDead = false;
		newDiscGET = false;
		allowRotation = true;
		engineSoundPlay = false;
		collideMagnetto = collideRotator = collideStartPlatWithDisc = false;
		collideRedLaser = collideGreenLaser = collideBlueLaser = false;
		enterAirTrigger = enterMagnetTrigger = enterAirRotator_left = enterAirRotator_right = false;
		hideRightContainer = hideLeftContainer = false;
		collidedGameObject = null;
		// Neither open nor close is requested on any door at the start.
		LeaveDoors(false);

		// A bought golden shield is worn in every level; a coloured shield from the last level is
		// not kept.
		shield = InGameShop.GOLDEN_SHIELD ? SHIELD.GOLDEN_SHIELD : SHIELD.NO_SHIELD;
	}

	void Start () {
		startPos = transform.position;
		startRot = transform.rotation;
		state = STATE.PLAY;
		canFly = true;
		// The ship starts resting on the start platform.
		startPlatform = GameObject.FindGameObjectWithTag("StartPlatform");
		// Landing here passes false for loading, so discs never load on the start platform.
		Land(startPlatform, true, false);
	}

	void Update () {
		// Trigger volumes push or turn while the ship stays inside them; their scripts clear the
		// flag after each push.
		if (airTrigger != null){
			enterAirTrigger = true;
			// If both volumes are entered, the magnet is written last and wins collidedGameObject.
			collidedGameObject = airTrigger;
		}
		if (magnetTrigger != null){
			enterMagnetTrigger = true;
			collidedGameObject = magnetTrigger;
		}
		if (rotatorLeft != null)
			enterAirRotator_left = true;
		if (rotatorRight != null)
			enterAirRotator_right = true;

		// No physics pushes back, so a landed ship is held where it touched down until a push
		// lifts it.
		if (landed && (playerRigidbody.velocity.y > 0.01f || Mathf.Abs(playerRigidbody.velocity.x) > 0.01f))
			landed = false;
		// Only upward or sideways speed above 0.01 lifts the hold; downward speed, such as
		// gravity's, is zeroed here every frame.
		if (landed){
			playerRigidbody.velocity = Vector3.zero;
			transform.position = landPos;
		}

		// The landing hold above has already run, so a paused landed ship is still pinned; a
		// crashed one is not, since Crash clears landed.
		if (state == STATE.CRASH || state == STATE.PAUSE){
			playerRigidbody.velocity = Vector3.zero;
			engineSoundPlay = false;
			return;
		}

		// A scouting or grounded ship takes no input, but unlike a crash its velocity is left to
		// physics.
		if (state == STATE.SCOUT || !canFly){
			engineSoundPlay = false;
			return;
		}

		if (Input.GetKey(KeyCode.UpArrow)){
			Engine();
		}
		else{
			engineSoundPlay = false;
		}

		if (allowRotation){
			if (Input.GetKey(KeyCode.LeftArrow))
				transform.Rotate(Vector3.forward * rotateSpeed);
			if (Input.GetKey(KeyCode.RightArrow))
				transform.Rotate(-Vector3.forward * rotateSpeed);
		}

		if (Input.GetKey(KeyCode.DownArrow)){
			// Eases toward upright by Time.deltaTime times 5 of the remaining angle each frame: at
			// 60 frames a second about 8 percent.
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.identity, Time.deltaTime * 5f);
		}
	}

	void Engine(){
		// The sound request is raised only when the engine was off, so holding the key raises it
		// once per burst.
		if (!engineSoundPlay)
			SoundEngine.soundManager[3] = true;
		engineSoundPlay = true;
		// Dropping the hold at once keeps the next frame from putting the ship back on landPos
		// before the force has lifted it.
		landed = false;
		state = STATE.IN_GAME;
		playerRigidbody.AddRelativeForce(Vector3.down * shipSpeed);
	}

	void OnTriggerEnter(Collider other){
		Touch(other.gameObject, true);
	}

	void OnTriggerExit(Collider other){
		Touch(other.gameObject, false);
	}

	void OnCollisionEnter(Collision collision){
		Touch(collision.gameObject, true);
	}

	void OnCollisionExit(Collision collision){
		Touch(collision.gameObject, false);
	}

	void Touch(GameObject other, bool enter){
		// Exits are dropped while crashed as well, which is why Crash clears the trigger
		// references itself.
		if (state == STATE.CRASH)
			return;

		switch (other.tag){

		case "AirTrigger":
			airTrigger = enter ? other : null;
			break;

		case "MagnetTrigger":
			magnetTrigger = enter ? other : null;
			if (enter)
				collideMagnetto = true;
			break;

		case "RotatorLeft":
			rotatorLeft = enter ? other : null;
			if (enter)
				collideRotator = true;
			break;

		case "RotatorRight":
			rotatorRight = enter ? other : null;
			if (enter)
				collideRotator = true;
			break;

		case "Door":
			// Entering asks the door to open and leaving asks it to close; the same statics serve
			// every door of this tag.
			collidedGameObject = other;
			OnDoorTrigger.doorOpen = enter;
			OnDoorTrigger.doorClose = !enter;
			break;

		case "KeyDoor":
			collidedGameObject = other;
			OnKeyDoorTrigger.doorOpen = enter;
			OnKeyDoorTrigger.doorClose = !enter;
			OnKeyDoorTrigger.playerEnterTrigger = enter;
			break;

		case "RedKey":
			if (enter) PickKey(ref LevelLogic.gotRedKey, PlayerAI.OBJ.GOT_RED_OBJ);
			break;

		case "GreenKey":
			if (enter) PickKey(ref LevelLogic.gotGreenKey, PlayerAI.OBJ.GOT_GREEN_OBJ);
			break;

		case "BlueKey":
			if (enter) PickKey(ref LevelLogic.gotBlueKey, PlayerAI.OBJ.GOT_BLUE_OBJ);
			break;

		case "SilverKey":
			if (enter) PickKey(ref LevelLogic.gotSilverKey, PlayerAI.OBJ.GOT_WHITE_OBJECT);
			break;

		case "RedShield":
			if (enter) PickShield(other, SHIELD.RED_SHIELD, PlayerAI.OBJ.GOT_RED_OBJ);
			break;

		case "GreenShield":
			if (enter) PickShield(other, SHIELD.GREEN_SHIELD, PlayerAI.OBJ.GOT_GREEN_OBJ);
			break;

		case "BlueShield":
			if (enter) PickShield(other, SHIELD.BLUE_SHIELD, PlayerAI.OBJ.GOT_BLUE_OBJ);
			break;

		case "Coin":
			if (enter){
				other.active = false;
				SoundEngine.soundManager[4] = true;
				PlayerAI.obj = PlayerAI.OBJ.GOT_YELLOW_OBJ;
			}
			break;

		case "RedLaser":
			// A laser is passed unharmed with a shield of its colour or the golden one; any other
			// shield crashes.
			if (enter && shield != SHIELD.RED_SHIELD && shield != SHIELD.GOLDEN_SHIELD){
				collideRedLaser = true;
				Crash();
			}
			break;

		case "GreenLaser":
			if (enter && shield != SHIELD.GREEN_SHIELD && shield != SHIELD.GOLDEN_SHIELD){
				collideGreenLaser = true;
				Crash();
			}
			break;

		case "BlueLaser":
			if (enter && shield != SHIELD.BLUE_SHIELD && shield != SHIELD.GOLDEN_SHIELD){
				collideBlueLaser = true;
				Crash();
			}
			break;

		case "Platform":
			Land(other, enter, true);
			break;

		case "StartPlatform":
			Land(other, enter, false);
			// Delivery needs entry with at least one disc aboard; landing empty only parks the
			// ship.
			if (enter && LevelLogic.containersGot > 0)
				Deliver();
			break;

		case "Container":
		case "TailTrigger":
		case "GUICamera":
			break;

		default:
			// Any other solid thing the ship meets wrecks it; unknown trigger volumes do not.
			if (enter && other.GetComponent<Collider>() != null && !other.GetComponent<Collider>().isTrigger)
				Crash();
			break;
		}
	}

	void PickKey(ref bool gotKey, PlayerAI.OBJ color){
		// Unlike coins and shields the key object stays active, so this check is what stops a
		// repeat touch from sounding again.
		if (gotKey)
			return;
		gotKey = true;
		SoundEngine.soundManager[4] = true;
		PlayerAI.obj = color;
	}

	void PickShield(GameObject pickup, SHIELD newShield, PlayerAI.OBJ color){
		pickup.active = false;
		SoundEngine.soundManager[4] = true;
		PlayerAI.obj = color;
		// A golden shield is never downgraded; any coloured shield replaces the current coloured
		// one.
		if (shield != SHIELD.GOLDEN_SHIELD)
			shield = newShield;
	}

	/// <summary>
	/// A landed ship rests on the platform's top where it came down.
	/// </summary>
	void Land(GameObject platform, bool enter, bool loadDiscs){
		landed = enter && platform != null;
		landedOn = landed ? platform : null;
		if (landed){
			BoxCollider platformBox = platform.GetComponent<BoxCollider>();
			BoxCollider shipBox = GetComponentInChildren<BoxCollider>();
			// Example: an unscaled platform at height 2 with box centre 0 and height 1 gives top
			// 2.5; a ship box 0.4 high then rests at 2.7. The ship's half height uses its box size
			// without scale.
			float top = platform.transform.TransformPoint(platformBox.center + Vector3.up * platformBox.size.y / 2f).y;
			landPos = new Vector3(transform.position.x, top + shipBox.size.y / 2f, transform.position.z);
			transform.position = landPos;
			playerRigidbody.velocity = Vector3.zero;
			if (loadDiscs)
				StartCoroutine(LoadDiscs(platform));
		}
	}

	/// <summary>
	/// While the ship stays landed, a disc within reach on the right, then on the left, is
	/// loaded after loadTime; the hold takes one disc, two with the golden ship.
	/// </summary>
	IEnumerator LoadDiscs(GameObject platform){
		while (landed && landedOn == platform){
			yield return new WaitForSeconds(loadTime);
			// Checked again after the wait, since the ship may have lifted off or landed elsewhere
			// meanwhile.
			if (!landed || landedOn != platform)
				yield break;

			int capacity = InGameShop.GOLDEN_SHIP ? 2 : 1;

			// Each ray runs horizontally from the ship's centre; only a first hit tagged Container
			// loads, so anything between ship and disc blocks it.
			if (LevelLogic.containersGot < capacity && Physics.Raycast(transform.position, Vector3.right, out rightRaycast, discReach, RAY_LAYERS) && rightRaycast.transform.tag == "Container"){
				hideRightContainer = true;
				Container.Hide();
				SoundEngine.soundManager[5] = true;
				PlayerAI.obj = PlayerAI.OBJ.GOT_CONTAINER;
			}
			if (LevelLogic.containersGot < capacity && Physics.Raycast(transform.position, -Vector3.right, out leftRaycast, discReach, RAY_LAYERS) && leftRaycast.transform.tag == "Container"){
				hideLeftContainer = true;
				Container.Hide();
				SoundEngine.soundManager[5] = true;
				PlayerAI.obj = PlayerAI.OBJ.GOT_CONTAINER;
			}
		}
	}

	void Deliver(){
		LevelLogic.containersCollected += LevelLogic.containersGot;
		collideStartPlatWithDisc = true;
		// Achievements adds containersGot to its total and zeroes it when it sees newDiscGET.
		newDiscGET = true;
		Container.Clear();
		SoundEngine.soundManager[6] = true;
		PlayerAI.obj = PlayerAI.OBJ.DROP_CONTAINER;
	}

	void Crash(){
		// CRASH is set first, so Touch ignores every contact until Respawn sets PLAY.
		state = STATE.CRASH;
		shipCrashedTimes++;
		playerCrashed = true;
		canFly = false;
		landed = false;
		engineSoundPlay = false;
		// Exits are not seen while crashed, so these would otherwise stay set and keep raising
		// flags after respawn.
		airTrigger = magnetTrigger = rotatorLeft = rotatorRight = null;
		collidedGameObject = null;
		// The wreck leaves every door, which closes behind it.
		LeaveDoors(true);
		// A coloured shield is lost with the ship; the golden one is kept.
		if (shield != SHIELD.GOLDEN_SHIELD)
			shield = SHIELD.NO_SHIELD;

		// Container.Show is called and the carried count zeroed, so a later delivery cannot count
		// the lost discs.
		Container.Show();
		LevelLogic.containersGot = 0;
		OnKeyDoorTrigger.allLightsOff = true;
		SoundEngine.soundManager[2] = true;
		playerRigidbody.velocity = Vector3.zero;

		NEveryPlayInGame.OnCrash();
		NUnityAnalyticsEvent.OnCrash(new Vector2(transform.position.x, transform.position.y));

		StartCoroutine(Respawn());
	}

	/// <summary>
	/// Passing true asks every door to close; false leaves both requests off.
	/// </summary>
	static void LeaveDoors(bool close){
		OnDoorTrigger.doorOpen = false;
		OnDoorTrigger.doorClose = close;
		OnKeyDoorTrigger.doorOpen = false;
		OnKeyDoorTrigger.doorClose = close;
		OnKeyDoorTrigger.playerEnterTrigger = false;
	}

	IEnumerator Respawn(){
		// Dead from the next frame on: CameraFocus first sees the crash and leaves scouting, which
		// it does only while the ship is not dead.
		yield return null;
		isPlayerDead = true;
		yield return new WaitForSeconds(respawnTime);
		transform.position = startPos;
		transform.rotation = startRot;
		playerRigidbody.velocity = Vector3.zero;
		isPlayerDead = false;
		canFly = true;
		state = STATE.PLAY;
		// The landing hold is set straight away, as in Start, without loading discs.
		Land(startPlatform, true, false);
	}
}
