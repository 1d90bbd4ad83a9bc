// Stand-in for NGUI's UIDraggableCamera: dragging moves the camera it sits on against the drag.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Vector2 scale = Vector2.one;
	public float scrollWheelFactor = 0f;
	public bool pressed;

	public void Press(bool isPressed)
	{
		pressed = isPressed;
	}

	public void Drag(Vector2 delta)
	{
		transform.localPosition -= new Vector3(delta.x * scale.x, delta.y * scale.y, 0f);
	}

	public void Scroll(float delta)
	{
		Drag(new Vector2(0f, delta * scrollWheelFactor));
	}
}
