/*
 * Pushes the player's rigidbody with a small force while an air trigger is flagged. The direction
 * comes from the rotation of the touched object's parent. The flag is cleared once a push is
 * applied, or when there is no parent.
 */
using UnityEngine;

public class AirPropeller : MonoBehaviour {
    /// <summary>
    /// Static, so every propeller shares one force strength.
    /// </summary>
    public static float airSpeed = 0.05f;
    private Transform airPropeller;

    void Update() {
        if(Player.enterAirTrigger) {
            airPropeller = Player.collidedGameObject.transform.parent;
            if(airPropeller != null) {
                // Direction follows the parent's z rotation, rounded to whole degrees: 0 pushes
                // right, 270 down, other angles from 180 up push left, and 90 pushes up.
                float z = Mathf.Round(airPropeller.transform.eulerAngles.z) % 360;
                if(z == 0) {
                    Player.playerRigidbody.AddForce(Vector3.right * airSpeed);
                    Player.enterAirTrigger = false;
                } else if(z == 270) {
                    Player.playerRigidbody.AddForce(-Vector3.up * airSpeed);
                    Player.enterAirTrigger = false;
                } else if(z >= 180.0f) {
                    Player.playerRigidbody.AddForce(-Vector3.right * airSpeed);
                    Player.enterAirTrigger = false;
                } else if(z == 90) {
                    Player.playerRigidbody.AddForce(Vector3.up * airSpeed);
                    Player.enterAirTrigger = false;
                }
            } else {
                Player.enterAirTrigger = false;
            }
        }
    }
}
