using UnityEngine;

/// <summary>
/// A trigger volume the ship flies into: raises enterTrigger, and ripShip or PromoFin's laser
/// switch where this trigger is marked for them; a story trigger (storyTriggerID above 0) sets
/// EilosEngine.storyTriggerID and has the language monitor rebuild the chamber's lines.
/// </summary>
public class GetTrigger : MonoBehaviour {

	public static bool enterTrigger;
	public static bool ripShip;

	public bool ripTrigger;
	public bool lasersOffTrigger;
	public int storyTriggerID;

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
		if (storyTriggerID > 0){
			EilosEngine.storyTriggerID = storyTriggerID;
			NLocExtention.updateDialogs = true;
		}
	}
}
