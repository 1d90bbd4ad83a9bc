using UnityEngine;

/// <summary>
/// Keeps the level camera over its target in x and y; a snapped target is reached at once.
/// </summary>
public class CameraScrolling : MonoBehaviour {

	public float springiness = 4f;

	Transform target;
	bool snap;

	public void SetTarget (Transform newTarget, bool snapToTarget) {
		target = newTarget;
		snap = snapToTarget;
	}

	void LateUpdate () {
		if (target == null)
			return;

		Vector3 goal = new Vector3(target.position.x, target.position.y, transform.position.z);
		if (snap){
			transform.position = goal;
			snap = false;
		}
		else{
			transform.position = Vector3.Lerp(transform.position, goal, Mathf.Clamp01(Time.deltaTime * springiness));
		}
	}
}
