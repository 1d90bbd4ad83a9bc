using UnityEngine;

public class FlyCamera : MonoBehaviour {

	public float spd;
	
	// Use this for initialization
	void Start () {
		// Scales by the first frame's delta only once, so movement per frame is fixed and changes
		// with frame rate.
		spd*=Time.deltaTime;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S)) {
			transform.Translate(Input.GetAxis("Vertical")*Vector3.up*spd);
		}
		
		if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) {
			transform.Translate(Input.GetAxis("Horizontal")*Vector3.right*spd);
		}
	}
}
