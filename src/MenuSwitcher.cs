/*
 * Runs the main menu as a small state machine. The static statesEnum names the current page, and
 * each handler sets it and calls StateChange. StateChange points both the camera's culling mask
 * and the UI camera's event mask at that page's layer, so only that page is drawn and clickable.
 * Other scripts read these statics, such as the label and sprite depth fixers. Credits are a
 * separate toggle that flips a set of objects on and off.
 */
using UnityEngine;

public class MenuSwitcher : MonoBehaviour 
{
	public Camera cameraLayer;
	private UICamera uiCamera;
	public LayerMask layerMainMenu;
	public LayerMask layerChooseLevel;
	public LayerMask layerOptions;
	public LayerMask layerAchievements;
	public LayerMask layerShop;

	public GameObject[] menuStates;
	public enum MENU_STATE {MAIN_MENU, CHOOSE_LEVEL, OPTIONS, ACHIEVEMENTS, SHOP};
	public static MENU_STATE statesEnum;

	public GameObject[] objHideOnCredits;
	public static bool isCreditsOpen;

	private MainMenu mainMenuScript;
	private Preload preloadScript;
	private Animation menuSqueeze;

	private bool initialized  = false;

	/// <summary>
	/// statesEnum is static and not reset here, so a reloaded menu opens on the last page, while
	/// isCreditsOpen always starts closed.
	/// </summary>
	void Start()
	{
		menuSqueeze = GetComponent<Animation>();
		uiCamera = cameraLayer.transform.GetComponent<UICamera>();
		mainMenuScript = GameObject.Find("3D Menu").GetComponent<MainMenu>();
		preloadScript = GameObject.Find("_PRELOAD").GetComponent<Preload>();
		isCreditsOpen = false;
		// Runs before initialized is set, so the first layout skips the squeeze animation.
		StateChange();
		initialized = true;
	}

	private void StateChange()
	{
		// Every page object is switched back on; the layer masks, not activation, decide which
		// page shows.
		foreach(GameObject go in menuStates)
		{
			if(!go.active)
			{
				go.SetActive(true);
			}
		}

		if(initialized)
		{
			menuSqueeze.Play();
		}
		switch(statesEnum)
		{
			case MENU_STATE.MAIN_MENU:
				cameraLayer.cullingMask = layerMainMenu;
				uiCamera.eventReceiverMask = layerMainMenu;
				break;
			case MENU_STATE.CHOOSE_LEVEL:
				cameraLayer.cullingMask = layerChooseLevel;
				uiCamera.eventReceiverMask = layerChooseLevel;
				break;
			case MENU_STATE.OPTIONS:
				cameraLayer.cullingMask = layerOptions;
				uiCamera.eventReceiverMask = layerOptions;
				break;
			case MENU_STATE.ACHIEVEMENTS:
				cameraLayer.cullingMask = layerAchievements;
				uiCamera.eventReceiverMask = layerAchievements;
				break;
			case MENU_STATE.SHOP:
				cameraLayer.cullingMask = layerShop;
				uiCamera.eventReceiverMask = layerShop;
				break;
		}
	}

	/// <summary>
	/// These handlers have no caller in this class and take no arguments, so they run by name, for
	/// example through SendMessage. Play resumes a level already under way instead of opening level
	/// selection.
	/// </summary>
	private void Play()
	{
		if(!LevelLogic.LEVEL_STARTED)
		{
			statesEnum = MENU_STATE.CHOOSE_LEVEL;
			StateChange();
		}
		else
		{
			mainMenuScript.MenuResume();
		}
	}

	private void Options()
	{
		statesEnum = MENU_STATE.OPTIONS;
		StateChange();
	}

	private void Credits()
	{
		if(NLocalization.isLocaleOpen)
		{
			GameObject.FindGameObjectWithTag("PRELOAD").SendMessage("LocalizationWindow");
		}
		isCreditsOpen = !isCreditsOpen;
		foreach(GameObject go in objHideOnCredits)
		{
			go.active = !go.active;
		}
	}

	private void Quit()
	{
		mainMenuScript.MenuQuit();
	}

	private void Back()
	{
		statesEnum = MENU_STATE.MAIN_MENU;
		StateChange();
	}

	private void GameShop()
	{
		statesEnum = MENU_STATE.SHOP;
		StateChange();
	}

	private void Achievements()
	{
		statesEnum = MENU_STATE.ACHIEVEMENTS;
		StateChange();
	}

	private void Leaderboards()
	{
		// Shows the leaderboards when signed in; otherwise starts a sign-in only when online, and
		// does nothing offline.
		if(NGooglePlayServices.UserLogged())
		{
			Social.ShowLeaderboardUI();
		}
		else
		{
			if(NGooglePlayServices.InternetLive())
			{
				NGooglePlayServices.LogToGPlay();
			}
		}
	}

	private void ChangeLevel()
	{
		statesEnum = MENU_STATE.CHOOSE_LEVEL;
		StateChange();
	}

	private void Crown()
	{
		if(NGooglePlayServices.UserLogged())
		{
			preloadScript.SetPlayerName(NGooglePlayServices.UserName());
		}
	}

	private void GifTiz()
	{
		GiftizBinding.buttonClicked();
	}
}
