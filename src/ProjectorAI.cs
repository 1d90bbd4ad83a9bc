/*
 * Drives a projector sprite in one of several modes chosen by inspector flags: turning toward the
 * Player when close, sweeping between fixed angles as a start-platform projector, spinning,
 * blinking a light's alpha, or, as a core, blinking while two children counter-rotate. LateUpdate
 * checks the modes in a fixed order and runs the first that applies. Awake reads the same flags
 * once to find the player and the sprite to fade, so flags changed later do not get those
 * references.
 */
using UnityEngine;

public class ProjectorAI : MonoBehaviour
{
	Transform target;

	[Range(0.1f, 10.0f)]
	public float rotSpeed = 3.0f;
	public float minDistance = 10.0f;

	[Range(0f, 3f)]
	public float pulsationDelay = 0.0f;
	[Range(0f, 5f)]
	public float blinkSpeed = 2.0f;

	private Transform _myTransform;
	private Rigidbody _myRigidbody;

	public bool startPlatProj;
	public bool blinker;
	public bool rotateAndBlink;
	public bool justRotate;

	public bool isCore;

	private SpriteRenderer baseObj;
	private Transform midObj;
	private Transform topObj;

	public enum rotDirection
	{
		right,
		left
	};
	public rotDirection RotDirection;

	void Awake()
	{
		_myTransform = transform;

		_projector = _myTransform.name;

		_myRigidbody = _myTransform.GetComponent<Rigidbody>();

		// The player is looked up only when no mode flag is set, which is also the only case where
		// LateUpdate uses target. A scene with no Player-tagged object throws here.
		if (!isCore && !rotateAndBlink && !blinker && !justRotate && !startPlatProj)
		{
			target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
		}

		// The sprite that Blinker fades is found only for the modes that call Blinker.
		if (rotateAndBlink || blinker)
		{
			_lightA_alpha = _myTransform.FindChild("Base/Light").GetComponent<SpriteRenderer>();
		}
		else if (isCore)
		{
			_lightA_alpha = _myTransform.FindChild("Base").GetComponent<SpriteRenderer>();

			midObj = _myTransform.FindChild("Base/Light").GetComponent<Transform>();
			topObj = _myTransform.FindChild("Base/Light 2").GetComponent<Transform>();
		}

		// With alphaState 1, the first blink step dips just below minAlpha and the next frame
		// turns the fade upward.
		curAlpha = minAlpha;

	}//End Awake

	/// <summary>
	/// True while a start-platform projector sweeps toward its turning angle, false while it
	/// returns.
	/// </summary>
	private bool rotateUp = true;

	void LateUpdate()
	{
		// With the player within minDistance, Slerp closes Time.deltaTime * rotSpeed of the
		// remaining turn each frame, with Vector3.back as up; rotSpeed 3 at 60 fps closes 5
		// percent per frame.
		if (target && !startPlatProj && !rotateAndBlink && !blinker && !justRotate)
		{

			float dist = Vector3.Distance(target.position, _myTransform.position);

			if (dist < minDistance)
			{
				// create the rotation we need to be in to look at the target
				Quaternion lookRotation = Quaternion.LookRotation(target.position - _myTransform.position, Vector3.back);

				// rotate us over time according to speed until we are in the required rotation
				_myTransform.rotation = Quaternion.Slerp(_myTransform.rotation, lookRotation, Time.deltaTime * rotSpeed);
			}

		}
		else if (startPlatProj)
		{
			StartPlatProjector();
		}
		else if (rotateAndBlink)
		{
			RotateAndBlink();
		}
		else if (blinker)
		{
			Blinker();
		}
		else if (justRotate)
		{
			RotateObj();
		}
		else if (isCore)
		{

			Core();
		}
	}//End Late Update

	/// <summary>
	/// Degrees per second for the start-platform sweep. At 60 fps each step is 0.25 degrees, small
	/// enough for z rounded to a whole degree to hit the turning values.
	/// </summary>
	private int strtPltRotSpd = 15;
	private bool initRandom = true;
	void StartPlatProjector()
	{
		if (initRandom)
		{
			// The int overload excludes its upper bound, so these always return 124 and 44.
			lRandomUpPos = Random.RandomRange(124, 125);
			rRandomUpPos = Random.RandomRange(44, 45);

			initRandom = false;
		}

		// Behaviour depends on the object's name. LProjector swings down to 124 degrees and back
		// up to 180, RProjector swings up to 44 and back to 0, and any other name stays still.
		if (_projector == "LProjector")
		{
			if (_myTransform.eulerAngles.z >= lRandomUpPos && rotateUp)
			{
				_myTransform.Rotate(-Vector3.forward * Time.deltaTime * strtPltRotSpd);

				if (Mathf.Round(_myTransform.eulerAngles.z) == lRandomUpPos)
				{
					rotateUp = false;
					initRandom = true;
				}
			}
			else if (_myTransform.eulerAngles.z <= 180 && !rotateUp)
			{
				_myTransform.Rotate(Vector3.forward * Time.deltaTime * strtPltRotSpd);

				if (Mathf.Round(_myTransform.eulerAngles.z) == 180)
				{
					rotateUp = true;
				}

			}
		}
		else if (_projector == "RProjector")
		{
			if (_myTransform.eulerAngles.z <= rRandomUpPos && rotateUp)
			{
				_myTransform.Rotate(Vector3.forward * Time.deltaTime * strtPltRotSpd);

				if (Mathf.Round(_myTransform.eulerAngles.z) == rRandomUpPos)
				{
					rotateUp = false;

				}
			}
			else if (_myTransform.eulerAngles.z >= 0 && !rotateUp)
			{
				_myTransform.Rotate(-Vector3.forward * Time.deltaTime * strtPltRotSpd);

				if (Mathf.Round(_myTransform.eulerAngles.z) == 0)
				{
					rotateUp = true;
				}
			}
		}
	}//End Start Plat Projector

	/*Thrusters*/
	void RotateAndBlink()
	{
		Blinker();

		RotateObj();
	}//End Thrusters

	/// <summary>
	/// right spins about -forward and left about forward, by rotSpeed * deltaTime each frame.
	/// </summary>
	void RotateObj()
	{
		if (RotDirection == rotDirection.right)
		{
			_myTransform.RotateAround(-(Vector3.forward), rotSpeed * Time.deltaTime);
		}
		else
		{
			_myTransform.RotateAround(Vector3.forward, rotSpeed * Time.deltaTime);
		}

	}//End Rotate Obj

	//Converted from JS => http://answers.unity3d.com/questions/29797/alpha-flickering-between-x-and-y-values-seamlessl.html
	//Modified by us for MovieObjs to go under a delay
	private SpriteRenderer _lightA_alpha;
	public float minAlpha; //min => lesser alpha
	public float maxAlpha = 0.6f; //max => higher alpha

	private float curAlpha;
	private int alphaState = 1;
	private bool isPulse;
	/// <summary>
	/// Once pulsationDelay seconds of level time have passed, alpha moves back and forth between
	/// about minAlpha and maxAlpha at blinkSpeed per second, overshooting each bound by at most one
	/// step; state 1 lowers it and state 2 raises it. From 0 to 0.6 at speed 2 takes 0.3 s each
	/// way. Only the alpha channel changes.
	/// </summary>
	void Blinker()
	{
		//Add a delay if no objects and blinker script is attacked
		if (Time.timeSinceLevelLoad >= pulsationDelay)
		{
			// Once set, isPulse stays true for the rest of the object's life.
			isPulse = true;
		}

		//They can't touch this
		if (isPulse)
		{
			if (curAlpha >= minAlpha && alphaState == 1)
			{
				curAlpha -= (blinkSpeed * Time.deltaTime);
			}
			else
			{
				alphaState = 2;
			}
			if (curAlpha <= maxAlpha && alphaState == 2)
			{
				curAlpha += (blinkSpeed * Time.deltaTime);
			}
			else
			{
				alphaState = 1;
			}

			_lightA_alpha.color = new Color(_lightA_alpha.color.r, _lightA_alpha.color.g, _lightA_alpha.color.b, curAlpha);
		}

	}//End Blinker

	/// <summary>
	/// The base sprite blinks while the two child lights turn in opposite directions at rotSpeed.
	/// </summary>
	void Core()
	{
		Blinker();

		midObj.RotateAround(Vector3.forward, rotSpeed * Time.deltaTime);
		topObj.RotateAround(-(Vector3.forward), rotSpeed * Time.deltaTime);

	}//End Core

	//Random bois
	private int lRandomUpPos;
	private int rRandomUpPos;
	private string _projector;
}
