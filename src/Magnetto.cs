using UnityEngine;

public class Magnetto : MonoBehaviour {
	
	Transform magnetto;
	
	public static float magnetSpeed = 0.05f;

	void Update () {
		
		if (Player.enterMagnetTrigger){
			
			// The magnet's parent rotation, rounded to whole degrees, picks the push direction: 0,
			// 90 and 270 match, and any other angle of at least 180 pushes up.
			magnetto = Player.collidedGameObject.transform.parent;
			
			if (magnetto != null){
				
				float z = Mathf.Round(magnetto.transform.eulerAngles.z) % 360;
				
				if (z == 0){
					
					Player.playerRigidbody.AddForce(-Vector3.up * magnetSpeed); 
					// Each trigger entry applies one push, then the flag is cleared.
					Player.enterMagnetTrigger = false;
					
				}
				else if (z == 270){
					
					Player.playerRigidbody.AddForce(-Vector3.right * magnetSpeed); 
					Player.enterMagnetTrigger = false;
					
				}
				else if (z >= 180){
					
					Player.playerRigidbody.AddForce(Vector3.up * magnetSpeed); 
					Player.enterMagnetTrigger = false;
					
				} 
				else if (z == 90){
					
					Player.playerRigidbody.AddForce(Vector3.right * magnetSpeed); 
					Player.enterMagnetTrigger = false;
					
				}
			}
			else{
				
				// Clears the flag when there is no parent, so it does not stay set.
				Player.enterMagnetTrigger = false;
			}
		}
	}
	
}
