/*
 * Moves the object up or down with W/S and sideways with A/D, scaled by spd and frame time.
 */
using UnityEngine;

public class FlyCamera : MonoBehaviour {

	public float spd;
	
	// Update is called once per frame
	void Update () {
		// The axis value is applied only while W or S itself is held, whatever else feeds the
		// axis.
		if(Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S)) {
			transform.Translate(Input.GetAxis("Vertical")*Vector3.up*spd*Time.deltaTime);
		}
		
		if(Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D)) {
			transform.Translate(Input.GetAxis("Horizontal")*Vector3.right*spd*Time.deltaTime);
		}
	}
}
