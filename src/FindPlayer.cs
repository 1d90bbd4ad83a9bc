/*
 * Caches the Player-tagged object's transform in a static field during Awake.
 */
using UnityEngine;

public class FindPlayer : MonoBehaviour {
	
	public static Transform playerTr;
	GameObject playerObj; 
	
	void Awake(){
		
		playerObj = GameObject.FindWithTag("Player");
		playerTr = playerObj.transform;
		
	}
}
