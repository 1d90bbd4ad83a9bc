/*
 * Reads the stored recording and stop-on-crash choices into statics that in-game code reads, such
 * as NEveryPlayInGame. When recording is on or the server config asks for it, the button is shown
 * and Everyplay is initialized five seconds later through Invoke. On the options page the
 * recording window opens as well.
 */
using UnityEngine;

public class NEveryPlay : MonoBehaviour 
{
	public GameObject everyplayWindow;
	public GameObject btn_everyplay;
	public static bool START_RECORDING = false;
	public static bool STOP_ON_CRASH = false;
	
	private void Start () 
	{
			CheckIfRecording();
	}
		
	public void CheckIfRecording()
	{
		START_RECORDING = PlayerPrefsBase.GetBool("everyplay");
		STOP_ON_CRASH = PlayerPrefsBase.GetBool("stop_on_crash");
		if(START_RECORDING || ServerConfig.SHOW_EVERYPLAY_BTN)
		{
			btn_everyplay.SetActive(true);
			Invoke("LateInitialize", 5);
		}
		if(MenuSwitcher.statesEnum == MenuSwitcher.MENU_STATE.OPTIONS)
		{
			ShowWindow();
		}
	}
	
	private void ShowWindow()
	{
		if(START_RECORDING)
		{
			everyplayWindow.SetActive(true);
			Everyplay.Initialize();
			
			if(!btn_everyplay.active)
			{
				btn_everyplay.SetActive(true);
			}
		}
		else if(!ServerConfig.SHOW_EVERYPLAY_BTN)
		{
			btn_everyplay.SetActive(false);
		}
	}
	
	private void ShowEveryplayButton()
	{
		btn_everyplay.SetActive(true);
	}
	
	private void CloseWindow()
	{
		everyplayWindow.SetActive(false);
	}
	
	
	private void OpenEveryplay()
	{
		NParseEvent.OnEveryplayBtn();
		Everyplay.Show();
	}
	
	/// <summary>
	/// Changes only the in-memory value; nothing here stores it.
	/// </summary>
	private void OnCheckBoxClick()
	{
		STOP_ON_CRASH = !STOP_ON_CRASH;
	}
	
	private void LateInitialize()
	{
		Everyplay.Initialize();
	}
}
