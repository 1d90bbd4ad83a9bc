// Stand-in for EasyTouch's MovingJoystick: what a joystick event reports.
using UnityEngine;

public class MovingJoystick
{
	public Vector2 joystickValue;

	// Angle of the stick from straight up, clockwise.
	public float Axis2Angle(bool inDegree)
	{
		float angle = Mathf.Atan2(joystickValue.x, joystickValue.y);
		return inDegree ? angle * Mathf.Rad2Deg : angle;
	}
}
