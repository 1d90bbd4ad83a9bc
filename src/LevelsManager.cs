using UnityEngine;

/// <summary>
/// The level-select screen; its children named "1".."21" are the NLevelUnlock buttons.
/// </summary>
public class LevelsManager : MonoBehaviour
{
	public GameObject loadingScreen;
	
	void Update()
	{
		// Checked every frame, so an unlock bought or redeemed in the menu shows at once.
		for(int i = 1; i <= 21; i++)
		{
			Transform btn = transform.Find(i.ToString());
			bool unlocked = IsUnlocked(i);
			// A locked button takes no clicks and shows its lock.
			btn.GetComponent<Collider>().enabled = unlocked;
			btn.Find("locked").gameObject.active = !unlocked;
		}
	}
	
	/// <summary>
	/// Level 1 is always open; a level is open once it has points (finishing the level before it
	/// seeds 10), or when all levels are unlocked.
	/// </summary>
	private bool IsUnlocked(int _level)
	{
		return _level == 1 || PlayerPrefs.GetFloat("total_points_in_lvl_" + _level) > 0 || PlayerPrefsBase.GetBool("levels_unlock") || PlayerPrefsBase.GetBool("all_in");
	}
	
	void ShowLoadingScreen()
	{
		loadingScreen.SetActive(true);
	}
	
	void LoadLevel(int _level)
	{
		ShowLoadingScreen();
		Application.LoadLevel(_level);
	}
}
