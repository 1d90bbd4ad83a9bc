/*
 * Switches the camera between following the player and a free-moving scout target, and zooms and
 * swaps touch controls to match. Awake puts the player first in the target list and, only in
 * levels 5 to 21, adds the GUI camera's transform as the scout target. Scouter flips between play
 * and scout states, retargets CameraScrolling, toggles the GUI, then calls TweakCameraDistance to
 * save or restore the zoom. While scouting, Update pulls the scout target toward the camera and
 * ends scouting on a crash.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent (typeof (CameraScrolling))]
public class CameraFocus : MonoBehaviour
{	
	CameraScrolling cameraScrolling;
	List<Transform> targets = new List<Transform>();
	float scouterSpeed = 200f;
	float cameraMaxDistance = 10;
	int selected;
	
	public static bool isScouting;
	InGameGUI inGameGUI;
	float cameraTempDistance;
	bool isChanged;

	void Awake ()
	{
		targets.Add (GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>());
		if (Application.loadedLevel > 4 && Application.loadedLevel < 22)
			targets.Add(GameObject.FindGameObjectWithTag("GUICamera").GetComponent<Transform>());
		
		RepositionToTarget.reposition = true;
		
		isScouting = false;
		
		// Leaving scouting before any scouting restores the size the camera starts with.
		cameraTempDistance = GetComponent<Camera>().orthographicSize;
		
		cameraScrolling = transform.GetComponent<CameraScrolling>();
		// Only the player, at index 0, is told it is controllable; any other target gets false.
		cameraScrolling.SetTarget (targets[0], false);
		for (int i = 0; i < targets.Count; i++)
			targets[i].gameObject.SendMessage ("SetControllable", i == 0, SendMessageOptions.DontRequireReceiver);
		
		inGameGUI = GameObject.Find ("_GUI (3D)/Camera/Anchor/Panel GUI").GetComponent<InGameGUI>();
	}
	
	void Scouter ()
	{
		if (!Player.isPlayerDead)
		{
			// Below level 5 no state changes, but the zoom is still reapplied.
			if (Application.loadedLevel >= 5)
			{
				// Any state other than flying play, including SCOUT or CRASH, takes the exit
				// branch.
				if (Player.state == Player.STATE.PLAY && Player.canFly)
				{
					Player.state = Player.STATE.SCOUT;
					isScouting = true;
					
					inGameGUI.scouter_lbl.gameObject.active = true;
					inGameGUI.scouterHighlight.gameObject.active = true;
					
					cameraScrolling.SetTarget (targets[1], false);
					
					inGameGUI.sbtn_engine.gameObject.active = false;
					inGameGUI.sbtn_stab.gameObject.active = false;
					inGameGUI.sbtn_stab_lefty.gameObject.active = false;
					inGameGUI.sbtn_ltouch.gameObject.active = false;
					inGameGUI.sbtn_rtouch.gameObject.active = false;
					inGameGUI.analogJoy.gameObject.active = false;
					EasyJoystick.resetJoy = true;
				}
				else
				{
					Player.state = Player.STATE.PLAY;
					if (inGameGUI.scouterHighlight != null)
					{
						inGameGUI.scouter_lbl.gameObject.active = false;
						inGameGUI.scouterHighlight.gameObject.active = false;
					}
					
					isScouting = false;
					RepositionToTarget.reposition = true;
					
					// Snapping the scout target to the player makes the next scouting start from
					// the player.
					targets[1].position = new Vector3 (targets[0].position.x, targets[0].position.y, targets[0].position.z);
					
					cameraScrolling.SetTarget (targets[0], true);
					
					inGameGUI.sbtn_engine.gameObject.active = true;
					inGameGUI.sbtn_stab.gameObject.active = true;
					inGameGUI.sbtn_stab_lefty.gameObject.active = true;
					inGameGUI.sbtn_ltouch.gameObject.active = true;
					inGameGUI.sbtn_rtouch.gameObject.active = true;
					inGameGUI.analogJoy.gameObject.active = true;
					inGameGUI.CheckJoySide();
				} 
			}
			
			TweakCameraDistance();
		}
	}

	/// <summary>
	/// Must run after isScouting changes: entering saves the current size before forcing
	/// cameraMaxDistance, and leaving restores it.
	/// </summary>
	void TweakCameraDistance ()
	{
		if (!isScouting)
			GetComponent<Camera>().orthographicSize = cameraTempDistance;
		else
		{
			cameraTempDistance = GetComponent<Camera>().orthographicSize;
			GetComponent<Camera>().orthographicSize = cameraMaxDistance;
		}
	}
	
	void Update ()
	{
		// Scouter then takes its exit branch, because the state is CRASH and not PLAY.
		if (Player.state == Player.STATE.CRASH && isScouting)
		{
			if (Preload.DEBUG) Debug.Log ("*** Scouter off.");
			Scouter();
		}
		
		// Each axis pulls the target into a band of 5 units around the camera, where opposite
		// moves cancel; with the camera at y 0, target at y -8, and deltaTime 0.02, only the
		// upward move runs, taking it to -4.
		if (isScouting)
		{
			if (targets[1].position.y < GetComponent<Camera>().transform.position.y + 5)
				targets[1].Translate (Vector3.up * Time.deltaTime * scouterSpeed, Space.World);
			
			if (targets[1].position.y > GetComponent<Camera>().transform.position.y - 5)
				targets[1].Translate (-Vector3.up * Time.deltaTime * scouterSpeed, Space.World);
			
			if (targets[1].position.x < GetComponent<Camera>().transform.position.x + 5)
				targets[1].Translate (Vector3.right * Time.deltaTime * scouterSpeed, Space.World);
			
			if (targets[1].position.x > GetComponent<Camera>().transform.position.x - 5)
				targets[1].Translate (-Vector3.right * Time.deltaTime * scouterSpeed, Space.World);
		}
	}
}
