using UnityEngine;

public class Magnetto : MonoBehaviour {
	
	Transform magnetto;
	
	public static float magnetSpeed = 0.05f;

	void Update () {
		
		if (Player.enterMagnetTrigger){
			
			// The magnet's parent rotation picks the push direction; only exact angles 0, 90 and
			// 270 match, and any other angle of at least 180 pushes up.
			magnetto = Player.collidedGameObject.transform.parent;
			
			if (magnetto != null){
				
				if (magnetto.transform.eulerAngles.z == 0){
					
					Player.playerRigidbody.AddForce(-Vector3.up * magnetSpeed); 
					// Each trigger entry applies one push, then the flag is cleared.
					Player.enterMagnetTrigger = false;
					
				}
				else if (magnetto.transform.eulerAngles.z == 270){
					
					Player.playerRigidbody.AddForce(-Vector3.right * magnetSpeed); 
					Player.enterMagnetTrigger = false;
					
				}
				else if (magnetto.transform.eulerAngles.z >= 180){
					
					Player.playerRigidbody.AddForce(Vector3.up * magnetSpeed); 
					Player.enterMagnetTrigger = false;
					
				} 
				else if (magnetto.transform.eulerAngles.z == 90.00001f || magnetto.transform.eulerAngles.z == 90){
					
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
