/*
 * Colours three child segments (bottom, middle, top) in timed sweeps driven by the shared static
 * obj state that other code sets. Each frame Update reads obj: pick-up kinds start a bottom-to-top
 * sweep and a drop starts a top-to-bottom sweep. When a sweep finishes it sets paintNext, so the
 * next frame starts a reset sweep back to black in the same direction, which then clears obj to
 * NO_OBJ. A change in TypewriterEffect.isProphetSpeaking cancels any sweep and switches obj to the
 * actor states, which colour top and bottom at once.
 */
using UnityEngine;
using System.Collections;

public class PlayerAI : MonoBehaviour {

	public enum OBJ { GOT_RED_OBJ, GOT_GREEN_OBJ, GOT_BLUE_OBJ, GOT_YELLOW_OBJ, GOT_WHITE_OBJECT, GOT_CONTAINER, DROP_CONTAINER, ACTOR_START, ACTOR_STOP, NO_OBJ }
	/// <summary>
	/// It is static, so all instances and outside code share one state; only the reset sweeps and a
	/// speech change move it on.
	/// </summary>
	public static OBJ obj = OBJ.NO_OBJ;
	/// <summary>
	/// Delay between segments: a paint sweep takes 0.45 s (three waits), while a reset sweep takes
	/// 0.30 s because it has no final wait.
	/// </summary>
	private static float timeToWait = 0.15f;
	private Transform topRes;
	private Transform midRes;
	private Transform botRes;

	static Color 	redC = Color.red,	
					greenC = Color.green, 
					blueC = Color.cyan, 
					yellowC = Color.yellow, 
					containerC = Color.cyan, 
					defaultC = Color.black;

	/// <summary>
	/// It is false while a colour is being swept in and set true when that sweep ends, so the next
	/// sweep that starts is a reset.
	/// </summary>
	public static bool paintNext;

	/// <summary>
	/// When set, Update writes the three test colours at the start of every frame.
	/// </summary>
	public bool testColors;
	public Color testTop;
	public Color testMid;
	public Color testBot;

    bool tempSpeech;
    /// <summary>
    /// Update starts a coroutine on every frame that obj is set, so this stays true during a sweep
    /// and every extra start exits at once.
    /// </summary>
    bool iEnumerated;

	// Use this for initialization
	void Start () {
		// Needs the children Res/top_res, Res/mid_res and Res/bot_res under this object, because
		// every later renderer lookup goes through these fields.
		topRes = transform.Find ("Res/top_res");
		midRes = transform.Find ("Res/mid_res");
		botRes = transform.Find ("Res/bot_res");
		paintNext = false;
	}
	
	// Update is called once per frame
	void Update () {
		if(testColors) {
			topRes.GetComponent<Renderer>().material.color = testTop;
			midRes.GetComponent<Renderer>().material.color = testMid;
			botRes.GetComponent<Renderer>().material.color = testBot;
		}

		// Example: with obj = GOT_RED_OBJ and paintNext false, PaintUp(red) runs for 0.45 s while
		// each later start quits; then paintNext is true and PaintToDefaultUp blackens the
		// segments over 0.3 s and sets obj to NO_OBJ.
		switch (obj) {
			case OBJ.GOT_RED_OBJ :
				if(!paintNext) {
					StartCoroutine(PaintUp(redC));
				} else {
					StartCoroutine(PaintToDefaultUp());
				}
				break;
			case OBJ.GOT_GREEN_OBJ :
				if(!paintNext) {
					StartCoroutine(PaintUp(greenC));
				} else {
					StartCoroutine(PaintToDefaultUp());
				}
				break;
			case OBJ.GOT_BLUE_OBJ :
				if(!paintNext) {
					StartCoroutine(PaintUp(blueC));
				} else {
					StartCoroutine(PaintToDefaultUp());
				}
				break;
			case OBJ.GOT_YELLOW_OBJ :
				if(!paintNext) {
					StartCoroutine(PaintUp(yellowC));
				} else {
					StartCoroutine(PaintToDefaultUp());
				}
				break;
			case OBJ.GOT_WHITE_OBJECT :
				if(!paintNext) {
					StartCoroutine(PaintUp(Color.white));
				} else {
					StartCoroutine(PaintToDefaultUp());
				}
				break;
			case OBJ.GOT_CONTAINER :
				if(!paintNext) {
					StartCoroutine(PaintUp(containerC));
				} else {
					StartCoroutine(PaintToDefaultUp());
				}
				break;
			case OBJ.DROP_CONTAINER :
				if(!paintNext) {
					StartCoroutine(PaintDown(containerC));
				} else {
					StartCoroutine(PaintToDefaultDown());
				}
				break;
			// These actor states are set again every frame until obj changes, and they leave the
			// middle segment alone.
			case OBJ.ACTOR_START :
				topRes.GetComponent<Renderer>().material.color = greenC;
				botRes.GetComponent<Renderer>().material.color = greenC;
				break;
			case OBJ.ACTOR_STOP :
				topRes.GetComponent<Renderer>().material.color = defaultC;
				botRes.GetComponent<Renderer>().material.color = defaultC;
				break;
		}

		// Acts only when the speaking flag changes, so a running pick-up or drop sequence is
		// stopped and replaced just at speech start or end.
		if(tempSpeech != TypewriterEffect.isProphetSpeaking) {
			tempSpeech = !tempSpeech;
			// A sweep stopped partway would leave iEnumerated true and block every later sweep, so
			// both flags are reset here.
			StopAllCoroutines();
			paintNext = false;
			iEnumerated = false;
			if(TypewriterEffect.isProphetSpeaking) {
				obj = OBJ.ACTOR_START;
			} else {
				obj = OBJ.ACTOR_STOP;
			}
		}
	}

	IEnumerator PaintUp (Color color) {
		if(iEnumerated) {
			yield break;
		}
		iEnumerated = true;

		botRes.GetComponent<Renderer>().material.color = color;
		yield return new WaitForSeconds(timeToWait);
		midRes.GetComponent<Renderer>().material.color = color;
		yield return new WaitForSeconds(timeToWait);
		topRes.GetComponent<Renderer>().material.color = color;
		yield return new WaitForSeconds(timeToWait);

		// This is set only after the last wait, so for that final 0.15 s new starts still quit on
		// iEnumerated.
		paintNext = true;
		iEnumerated = false;
	}

	IEnumerator PaintDown (Color color) {
		if(iEnumerated) {
			yield break;
		}
		iEnumerated = true;

		topRes.GetComponent<Renderer>().material.color = color;
		yield return new WaitForSeconds(timeToWait);
		midRes.GetComponent<Renderer>().material.color = color;
		yield return new WaitForSeconds(timeToWait);
		botRes.GetComponent<Renderer>().material.color = color;
		yield return new WaitForSeconds(timeToWait);

		paintNext = true;
		iEnumerated = false;
	}

	IEnumerator PaintToDefaultUp () {
		if(iEnumerated) {
			yield break;
		}
		iEnumerated = true;

		botRes.GetComponent<Renderer>().material.color = defaultC;
		yield return new WaitForSeconds(timeToWait);
		midRes.GetComponent<Renderer>().material.color = defaultC;
		yield return new WaitForSeconds(timeToWait);
		topRes.GetComponent<Renderer>().material.color = defaultC;
		// Clearing obj here ends the cycle, so Update starts no further sweeps until other code
		// sets a new state.
		paintNext = false;
		obj = OBJ.NO_OBJ;
		iEnumerated = false;
	}

	IEnumerator PaintToDefaultDown () {
		if(iEnumerated) {
			yield break;
		}
		iEnumerated = true;

		topRes.GetComponent<Renderer>().material.color = defaultC;
		yield return new WaitForSeconds(timeToWait);
		midRes.GetComponent<Renderer>().material.color = defaultC;
		yield return new WaitForSeconds(timeToWait);
		botRes.GetComponent<Renderer>().material.color = defaultC;
		paintNext = false;
		obj = OBJ.NO_OBJ;
		iEnumerated = false;
	}
}
