/*
 * Keeps a static list of container objects hidden after pickup. Hide deactivates and records
 * whichever of the player's right and left raycast hits are flagged, then clears those flags. It
 * counts one container per call even if neither flag was set. Show reactivates everything
 * recorded, and Start empties the list.
 */
using UnityEngine;
using System.Collections.Generic;

public class Container : MonoBehaviour {
	
	static List<GameObject> hiddenContainer = new List<GameObject>();

	// Use this for initialization
	void Start () {
		
		Clear();
		
		
	}


	public static void Hide(){

		if (Player.hideRightContainer){
			Player.rightRaycast.transform.gameObject.active = false;
			hiddenContainer.Add(Player.rightRaycast.transform.gameObject);
			Player.hideRightContainer = false;
		}

		if (Player.hideLeftContainer){
			Player.leftRaycast.transform.gameObject.active = false;
			hiddenContainer.Add(Player.leftRaycast.transform.gameObject);
			Player.hideLeftContainer = false;
		}
		LevelLogic.containersGot++;
	}
	
	public static void Show(){
		foreach (GameObject i in hiddenContainer){
			i.active = true;
		}
	}
	
	public static void Clear(){
		hiddenContainer.Clear();
	}

	void OnDestroy(){
		
	}

}
