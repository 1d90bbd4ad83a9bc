using UnityEngine;

public class RepositionToTarget : MonoBehaviour {

	public static bool reposition;
	GameObject target;
	GameObject targetStartPos;

	// Use this for initialization
	void Start () {
		// Static, so only one jump to the player happens per scene load, not one per scouting
		// session.
		reposition = true;
		target = GameObject.FindWithTag("Player");
	}
	
	// Update is called once per frame
	void Update () {
		if(CameraFocus.isScouting && reposition == true)
		{
			//move the camera to target than scout
			transform.position = new Vector3(target.transform.position.x
							, target.transform.position.y
							, target.transform.localPosition.z);
			reposition = false;
		}
	}
}
