/*
 * Blocks Player rotation while a PlayerCollider-tagged collider is inside this trigger and allows
 * it again when it leaves.
 */
using UnityEngine;

public class PlayerTail : MonoBehaviour {

	void OnTriggerEnter(Collider collide) {
		if(collide.tag == "PlayerCollider") {
			Player.allowRotation = false;
		}
	}

	void OnTriggerExit(Collider collide) {
		if(collide.tag == "PlayerCollider") {
			Player.allowRotation = true;
		}
	}
}
