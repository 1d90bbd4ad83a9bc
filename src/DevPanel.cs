using UnityEngine;

public class DevPanel : MonoBehaviour {

	/// <summary>
	/// The panel is only assigned in the Inspector; nothing in this class reads it.
	/// </summary>
	public Transform dev_panel;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
