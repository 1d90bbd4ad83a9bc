using UnityEngine;

/// <summary>
/// A story trigger in a chamber: the ship passing through it sets EilosEngine.storyTriggerID and
/// has the language monitor rebuild the chamber's lines (chamber 4 stores its route decision then).
/// </summary>
public class StoryTrigger : MonoBehaviour {

	public int triggerID;

	void OnTriggerEnter(Collider collide)
	{
		EilosEngine.storyTriggerID = triggerID;
		NLocExtention.updateDialogs = true;
	}
}
