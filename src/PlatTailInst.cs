/*
 * Spawns a PlatTail prefab over every Platform-tagged object and over the StartPlatform, parented
 * under this object. Because of ExecuteInEditMode it also runs in the editor, so raising
 * timeToInst in the inspector builds the tails in the scene. Start caches the platforms once;
 * Update searches for TailTrigger objects every frame and spawns only when none exist.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PlatTailInst : MonoBehaviour {

	public bool timeToInst;
	
	public GameObject[] allLevelPlatforms;
	public GameObject startPlatform;
	
	public GameObject[] tailTriggers;
	
	// Use this for initialization
	void Start () {
		startPlatform = GameObject.FindGameObjectWithTag("StartPlatform");
		allLevelPlatforms = GameObject.FindGameObjectsWithTag("Platform");
	}
	
	// Update is called once per frame
	void Update () {
		tailTriggers = GameObject.FindGameObjectsWithTag("TailTrigger");
		
		// timeToInst is lowered whenever no TailTrigger exists, whether or not anything was
		// spawned. While triggers exist, the flag is left as it is.
		if(tailTriggers.Length==0) {
			if(timeToInst) {
				for(int i = 0; i < allLevelPlatforms.Length; i++){
					GameObject newObst = Instantiate(
						Resources.Load("Prefabs/PlatTail"),
						new Vector3(
							allLevelPlatforms[i].transform.position.x,
							allLevelPlatforms[i].transform.position.y,
							allLevelPlatforms[i].transform.position.z),
						allLevelPlatforms[i].transform.rotation) as GameObject;
					
					// Both the prefab and each platform need a BoxCollider. The tail's collider
					// keeps its own y and z values but takes the platform's x size divided by 68
					// and its x centre divided by 67; a platform 136 wide centred at 67 gives size
					// 2 and centre 1.
					BoxCollider newObstCollider = newObst.GetComponent<BoxCollider>();
					newObstCollider.size = new Vector3(
						allLevelPlatforms[i].GetComponent<BoxCollider>().size.x/68f,
						newObstCollider.size.y,
						newObstCollider.size.z);
					newObstCollider.center = new Vector3(
						allLevelPlatforms[i].GetComponent<BoxCollider>().center.x/67f,
						newObstCollider.center.y,
						newObstCollider.center.z);
					
					newObst.transform.parent = transform;	
				}
					
				GameObject newStartObst = Instantiate(
					Resources.Load("Prefabs/PlatTail"),
					new Vector3(
						startPlatform.transform.position.x,
						startPlatform.transform.position.y,
						startPlatform.transform.position.z),
					startPlatform.transform.rotation) as GameObject;
				
				BoxCollider newStartObstCollider = newStartObst.GetComponent<BoxCollider>();
				newStartObstCollider.size = new Vector3(
					startPlatform.GetComponent<BoxCollider>().size.x/68f,
					newStartObstCollider.size.y,
					newStartObstCollider.size.z);
				newStartObstCollider.center = new Vector3(
					startPlatform.GetComponent<BoxCollider>().center.x/67f,
					newStartObstCollider.center.y,
					newStartObstCollider.center.z);
					
				newStartObst.transform.parent = transform;	
				
			}//End TimeToInst
			
			timeToInst = false;
		}//End tailTriggers
		
	}//End Update
}
