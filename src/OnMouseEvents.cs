/*
 * Clicking loads a level through the LevelsManager found in Awake. While the stored intro flag is
 * true, level 22 loads instead and the flag is cleared, so this happens only once.
 */
using UnityEngine;
using Parse;

[AddComponentMenu ("RallaDor/On Mouse Events")]

public class OnMouseEvents : MonoBehaviour {
	
	bool showIntro = false;
	LevelsManager levelsManager = null;
	public int loadLevel = 1;

	// Use this for initialization
	void Awake () {
		levelsManager = GameObject.Find("UI Root (3D)/Camera/LevelSelect").GetComponent<LevelsManager>();
	}

	void OnClick() {
		
		// bool.Parse throws unless show_intro already holds a "true" or "false" string.
		showIntro = bool.Parse(PlayerPrefs.GetString("show_intro"));
		IntroAnimation.tempLevel = loadLevel;
		MainMenu.IN_MENU = false;
		
		if(showIntro) {

			levelsManager.SendMessage("LoadLevel", 22);
			PlayerPrefs.SetString("show_intro", "false");
		} else {
			EasyJoystick.checkTheJoySide = true;
			levelsManager.SendMessage("LoadLevel", loadLevel);
		}
	}

	void OnMouseOver() {
		print("HIHI");
	}
	
	void OnMouseEnter() {
		print("ENTER");
	}
}
