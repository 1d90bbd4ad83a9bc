/*
 * While enabled, listens to EasyJoystick move events. Each event turns this object about z to the
 * negated stick angle and pushes its Rigidbody along its own up axis, scaled by stick deflection
 * and frame time.
 */
using UnityEngine;

public class CircleControls : MonoBehaviour {


Transform ship;
	
	// Use this for initialization
	void Start () {

		ship = transform;

	}
	void OnEnable(){
		
		EasyJoystick.On_JoystickMove += On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd += On_JoystickMoveEnd;
		
	}
	void OnDisable(){
		EasyJoystick.On_JoystickMove -= On_JoystickMove;
		EasyJoystick.On_JoystickMoveEnd -= On_JoystickMoveEnd;
	}
	
	private void On_JoystickMove(MovingJoystick move){
		
		float angle = move.Axis2Angle (true);
		
		ship.rotation = Quaternion.Euler (new Vector3 (0,0,-angle));
		
		ship.GetComponent<Rigidbody> ().AddRelativeForce(Vector3.up * move.joystickValue.magnitude * Time.deltaTime);
		
	}
	
	private void On_JoystickMoveEnd(MovingJoystick move){
		
	}
	
	private void On_ButtonUp(string buttonName){
		
	}
}
