/*
 * Serves as a level button whose object name is the scene index it loads. On click it records that
 * level for IntroAnimation and leaves the menu. If show_intro is set, the flag is cleared and
 * saved and scene 22 loads instead. Either way the ad counter resets and the menu music stops.
 */
using UnityEngine;

public class NLevelUnlock : MonoBehaviour {

	private int loadLevel = 1;
	private bool showIntro = false;
	
	private void Start()
	{
		loadLevel = int.Parse(name);
	}
	
	private void OnClick()
	{
		showIntro = PlayerPrefsBase.GetBool("show_intro");
		
		IntroAnimation.tempLevel = loadLevel;
		MainMenu.IN_MENU = false;
		
		if(showIntro)
		{
			PlayerPrefsBase.SetBool("show_intro", false);
			PlayerPrefsBase.Save();
			transform.parent.SendMessage("ShowLoadingScreen");
			Application.LoadLevelAsync(22);
		}
		else
		{
			EasyJoystick.checkTheJoySide = true;
			transform.parent.SendMessage("ShowLoadingScreen");
			Application.LoadLevelAsync(loadLevel);
			// A paused player keeps its pause state; any other state is set to play.
			if(Player.state != Player.STATE.PAUSE)
			{
				Player.state = Player.STATE.PLAY;
			}
		}
		ADSwitcher.adsShowTimeCounter = 0;
		GameObject.Find("_PRELOAD").SendMessage("TurnOffMusic");
	}
}
