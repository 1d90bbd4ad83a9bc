using UnityEngine;

/// <summary>
/// A trigger volume the ship flies into: raises enterTrigger, and ripShip or PromoFin's laser
/// switch where this trigger is marked for them.
/// </summary>
public class GetTrigger : MonoBehaviour {

	public static bool enterTrigger;
	public static bool ripShip;

	public bool ripTrigger;
	public bool lasersOffTrigger;

	void Awake () {
		enterTrigger = false;
		ripShip = false;
	}

	void OnTriggerEnter (Collider other) {
		if (other.tag != "PlayerCollider" && other.tag != "Player")
			return;

		enterTrigger = true;
		if (ripTrigger)
			ripShip = true;
		if (lasersOffTrigger)
			PromoFin.turnOffLasers = true;
	}
}
