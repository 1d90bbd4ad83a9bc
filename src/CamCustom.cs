/*
 * Passes NGUI press, drag and scroll events received by this object on to a UIDraggableCamera.
 * Awake takes the camera from the serialized target, adding the component there if it is missing,
 * and then clears target. Without a target it searches the parents instead. Drags are passed on
 * only while CameraFocus.isScouting is true.
 */
using UnityEngine;
[ExecuteInEditMode]
public class CamCustom :IgnoreTimeScale{
	public UIDraggableCamera draggableCamera;


	public static bool isDrag;

	[HideInInspector][SerializeField] private Component target;

	private void Awake(){
		
		if (target != null){
			if (draggableCamera == null)
			{
				draggableCamera = target.GetComponent<UIDraggableCamera>();
				
				if (draggableCamera == null)
					draggableCamera = target.gameObject.AddComponent<UIDraggableCamera>();
			}
			target = null;
		}
		else if (draggableCamera == null)
		{
			draggableCamera = NGUITools.FindInParents<UIDraggableCamera>(gameObject);
		}

	}
	
	void OnPress(bool isPressed){
		
		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
			draggableCamera.Press(isPressed);
	}

	void OnDrag(Vector2 delta){

		// Sets the static isDrag on any drag that is passed on; nothing in this class resets it.
		if (CameraFocus.isScouting && enabled && NGUITools.GetActive(gameObject) && draggableCamera != null){
			draggableCamera.Drag(delta);
			isDrag = true;

		}
	
	}


	void OnScroll(float delta){

		if (enabled && NGUITools.GetActive(gameObject) && draggableCamera != null)
			draggableCamera.Scroll(delta);

	}

	
}
