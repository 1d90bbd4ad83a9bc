/*
 * Acts as one of three difficulty buttons, told apart by object name (btn_easy, btn_normal,
 * btn_hard) and found together by the OptionsButton tag. The chosen button is drawn at full alpha
 * and the others at 0.3, and the choice is stored under difficulty_level as a prefixed string.
 */
using UnityEngine;

public class NDifficultyBtn : MonoBehaviour 
{
	private UISprite sprite;
	private UILabel label;
	private GameObject[] btnArray;
	private string difficulty = "[FFFF00]" + "EASY";
	
	void Start()
	{
		btnArray = GameObject.FindGameObjectsWithTag("OptionsButton");
		sprite = transform.Find("Background").GetComponent<UISprite>();
		label = transform.Find("Label").GetComponent<UILabel>();
		
		GetDifficulty();
	}
	
	private void OnClick()
	{
		RiseAlpha();
		foreach(GameObject go in btnArray)
		{
			// The name check excludes this button, which the tag search also returns.
			if(go.name != name)
			{
				go.SendMessage("LowerAlpha");
			}
		}
		
		PlayerPrefs.SetString("difficulty_level", SetDifficulty());
		PlayerPrefs.Save();
	}
	
	private void RiseAlpha()
	{
		sprite.alpha = 1;
		label.alpha = 1;
	}
	
	private void LowerAlpha()
	{
		sprite.alpha = 0.3f;
		label.alpha = 0.3f;
	}
	
	private void GetDifficulty()
	{
		// A stored value that matches none of the three, such as an empty one, changes no alpha.
		if(PlayerPrefs.GetString("difficulty_level") == ("[FFFF00]" + "EASY"))
		{
			if(name == "btn_easy")
			{
				RiseAlpha();
			}
			else
			{
				LowerAlpha();
			}
		}
		else if(PlayerPrefs.GetString("difficulty_level") == ("[00FF00]" + "NORMAL"))
		{
			if(name == "btn_normal")
			{
				RiseAlpha();
			}
			else
			{
				LowerAlpha();
			}
		}
		else if(PlayerPrefs.GetString("difficulty_level") == ("[FF0000]" + "HARD"))
		{
			if(name == "btn_hard")
			{
				RiseAlpha();
			}
			else
			{
				LowerAlpha();
			}
		}
	}
	
	/// <summary>
	/// Any other object name returns the previous value, which starts as the easy string.
	/// </summary>
	private string SetDifficulty()
	{
		if(name == "btn_easy")
		{
			difficulty = "[FFFF00]" + "EASY";
		}
		else if(name == "btn_normal")
		{
			difficulty = "[00FF00]" + "NORMAL";
		}
		else if(name == "btn_hard")
		{
			difficulty = "[FF0000]" + "HARD";
		}
		
		return difficulty;
	}
}
