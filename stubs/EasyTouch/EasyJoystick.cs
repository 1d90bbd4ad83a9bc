// Stand-in for EasyTouch's EasyJoystick: the host holds the stick with Hold(value) and lets go
// with Release(). As in EasyTouch the events come from the joystick's Update (after the frame's
// Starts): On_JoystickMove every frame while held, On_JoystickMoveEnd once after letting go.
// Hold makes the joystick object, kept across scene loads. Setting resetJoy lets go of the stick.
using System;
using UnityEngine;

public class EasyJoystick : MonoBehaviour
{
	public static event Action<MovingJoystick> On_JoystickMove;
	public static event Action<MovingJoystick> On_JoystickMoveEnd;
	public static bool resetJoy;
	public static bool checkTheJoySide;
	static EasyJoystick stick;
	static bool held, wasHeld;
	static Vector2 value;

	public static void Hold(Vector2 position)
	{
		value = position;
		held = true;
		resetJoy = false;
		if (stick == null)
		{
			GameObject go = new GameObject("EasyJoystick");
			DontDestroyOnLoad(go);
			stick = go.AddComponent<EasyJoystick>();
		}
	}

	public static void Release()
	{
		held = false;
	}

	void Update()
	{
		if (this != stick) return;
		if (resetJoy)
		{
			resetJoy = false;
			held = false;
		}
		if (held)
		{
			wasHeld = true;
			if (On_JoystickMove != null) On_JoystickMove(new MovingJoystick { joystickValue = value });
		}
		else if (wasHeld)
		{
			wasHeld = false;
			if (On_JoystickMoveEnd != null) On_JoystickMoveEnd(new MovingJoystick { joystickValue = Vector2.zero });
		}
	}
}
