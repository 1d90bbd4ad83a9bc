using UnityEngine;

public class AirRotator : MonoBehaviour {
    public float rotateSpeed = 1f;

    void Update() {
        ShipRotator();
    }

    //Checks if ship collided with rotation wall and starts to rotate with assigned speed
    private void ShipRotator() {
        // Each trigger applies one rotation step of rotateSpeed degrees. Left turns negative about
        // z and is checked before right.
        if(Player.enterAirRotator_left) {
            Player.playerRigidbody.transform.Rotate(-Vector3.forward * rotateSpeed);
            Player.enterAirRotator_left = false;
        } else if(Player.enterAirRotator_right) {
            Player.playerRigidbody.transform.Rotate(Vector3.forward * rotateSpeed);
            Player.enterAirRotator_right = false;
        }
    }
}
