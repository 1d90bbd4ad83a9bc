/*
 * Moves two child pressors, found by name, back and forth in each LateUpdate while level time
 * runs. pressorBehaviour picks the mode: mode 1 moves both the same way and mode 2 moves them
 * opposite each other. Pressor A's local height sets the turn points. Changing the mode first
 * resets both pressors to that mode's start positions, then motion resumes.
 */
using UnityEngine;

public class CannonPress : MonoBehaviour {

	/// <summary>
	/// Set to 1 in Start, so only an initial mode other than 1 resets the positions on the first
	/// frame.
	/// </summary>
	private int lastPressorBehaviour;
	public int pressorBehaviour = 1;
	public float pressorSpeed = 0.5f;

	private Transform pressorA;
	private Transform pressorB;
	private bool pressorPress;
	private bool needTransformToDefaultPos;

	// Use this for initialization
	void Start () {

		needTransformToDefaultPos = false;
		lastPressorBehaviour = 1;
	
	pressorA = transform.Find ("PressorA");
		pressorB = transform.Find ("PressorB");

		pressorPress = false;
	}

	void LateUpdate () {

		if (!LevelLogic.stopTime){
			
			// A value other than 1 or 2 leaves this flag set and moves nothing.
			if (lastPressorBehaviour != pressorBehaviour){
				needTransformToDefaultPos = true;
			}
			
			if (pressorBehaviour == 1){
				
				if (needTransformToDefaultPos){
					
					pressorA.transform.localPosition = new Vector3(1.22871f, 0.8999786f, 8.981188f);
					pressorB.transform.localPosition = new Vector3(1.22871f, -2.100021f, 8.981188f);
					
					needTransformToDefaultPos = false;
					lastPressorBehaviour = pressorBehaviour;
					
				}

				// pressorPress is the direction flag. The pressors advance until A's local y
				// passes 2.7, then retreat until it drops below 0.9; for example, y 2.71 flips the
				// motion to retreat.
				if (!pressorPress){
					
					if (pressorA.transform.localPosition.y <= 2.7f){
						pressorA.transform.Translate(Vector3.forward * pressorSpeed * Time.deltaTime);
						pressorB.transform.Translate(Vector3.forward * pressorSpeed * Time.deltaTime);
					}
					else{
						pressorPress = true;
					}
					
				}
				else if (pressorPress){
					
					if (pressorA.transform.localPosition.y >= 0.9f){
						pressorA.transform.Translate(-Vector3.forward * pressorSpeed * Time.deltaTime);
						pressorB.transform.Translate(-Vector3.forward * pressorSpeed * Time.deltaTime);
					}
					else{
						pressorPress = false;
					}
					
				}
				
			}
			else if (pressorBehaviour == 2){
				
				if (needTransformToDefaultPos){
					
					// Mode 2 resets only the heights and keeps each pressor's x and z.
					pressorA.transform.localPosition = new Vector3(pressorA.transform.localPosition.x, 1.7f, pressorA.localPosition.z);
					pressorB.transform.localPosition = new Vector3(pressorB.transform.localPosition.x, -3.1f, pressorB.localPosition.z);

					needTransformToDefaultPos = false;
					lastPressorBehaviour = pressorBehaviour;
					
				}

				if (!pressorPress){

					if (pressorA.transform.localPosition.y <= 2.7f){
						pressorA.transform.Translate(Vector3.forward * pressorSpeed * Time.deltaTime);
						// Unlike mode 1, B translates opposite to A here.
						pressorB.transform.Translate(-Vector3.forward * pressorSpeed * Time.deltaTime);
					}
					else{
						pressorPress = true;
					}
					
				}
				else if (pressorPress){
					
					if (pressorA.transform.localPosition.y >= 0.9f){
						pressorA.transform.Translate(-Vector3.forward * pressorSpeed * Time.deltaTime);
						pressorB.transform.Translate(Vector3.forward * pressorSpeed * Time.deltaTime);
					}
					else{
						pressorPress = false;
					}
					
				}
				
			}
			
		}

	}
}
