using UnityEngine;

public class MainMenu : MonoBehaviour
{
	public static bool IN_MENU;
	
	/// <summary>
	/// The scene's other root objects (besides this one), removed when a paused level resumes.
	/// </summary>
	public GameObject[] menuObjects;
	
	void Awake()
	{
		IN_MENU = true;
	}
	
	/// <summary>
	/// Removes the menu loaded on top of a paused level and lets the level go on.
	/// </summary>
	public void MenuResume()
	{
		foreach(GameObject go in menuObjects)
		{
			Destroy(go);
		}
		Destroy(gameObject);
		Player.state = Player.STATE.IN_GAME;
		IN_MENU = false;
	}
	
	public void MenuQuit()
	{
		Application.Quit();
	}
}
