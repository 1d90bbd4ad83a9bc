/*
 * Runs in edit mode too: ticking the flag clears the static mark on each object found, logs its
 * name, and unticks the flag so the sweep runs once.
 */
using UnityEngine;

[ExecuteInEditMode()]

public class FindAllStaticObjects : MonoBehaviour
{
	public bool disableTS = false;

	void Update ()
	{
		if(disableTS)
		{
			GameObject[] _allGameObjects = FindObjectsOfType<GameObject>();
			foreach(GameObject go in _allGameObjects)
			{
				if(go.isStatic == true)
				{
					Debug.Log("SO: " + go.name);
					go.isStatic = false;
				}
			}
			disableTS = false;
		}
	}
}
