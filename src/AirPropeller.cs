using UnityEngine;

public class AirPropeller : MonoBehaviour {
    public static float airSpeed = 0.05f;
    private Transform airPropeller;

    void Update() {
        // The trigger stays set until one branch matches, so a non-matching angle is retried every
        // frame.
        if(Player.enterAirTrigger) {
            airPropeller = Player.collidedGameObject.transform.parent;
            if(airPropeller != null) {
                // Direction follows the parent's z rotation: 0 pushes right, 270 down, other
                // angles from 180 up push left, and 90 pushes up. The checks use exact float
                // equality.
                if(airPropeller.transform.eulerAngles.z == 0) {
                    Player.playerRigidbody.AddForce(Vector3.right * airSpeed);
                    Player.enterAirTrigger = false;
                } else if(airPropeller.transform.eulerAngles.z == 270) {
                    Player.playerRigidbody.AddForce(-Vector3.up * airSpeed);
                    Player.enterAirTrigger = false;
                } else if(airPropeller.transform.eulerAngles.z >= 180.0f) {
                    Player.playerRigidbody.AddForce(-Vector3.right * airSpeed);
                    Player.enterAirTrigger = false;
                } else if(airPropeller.transform.eulerAngles.z == 90.00001f || airPropeller.transform.eulerAngles.z == 90) {
                    Player.playerRigidbody.AddForce(Vector3.up * airSpeed);
                    Player.enterAirTrigger = false;
                }
            } else {
                // With no parent there is nothing to aim by, so the trigger is dropped.
                Player.enterAirTrigger = false;
            }
        }
    }
}
