/*
 * Sets up the player name, a web-player host check, a frame-rate cap and the story-mode flag when
 * the scene loads. Awake copies the debug flag, runs the host check and reads any name saved under
 * "tester_id". Start then fills the name input, swaps a still-unset name for the signed-in Google
 * Play user name, logs out any current Parse user and reads the saved settings. SetPlayerName
 * writes the name back to PlayerPrefs, so later loads pick it up in Awake.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;
using SmartLocalization;

public class Preload : MonoBehaviour {
	
	public const string GB_GOOGLEPLAY_LINK = "market://details?id=com.RallaDor.GravityBeats";
	public const string GB_CONTACT_LINK = "http://game-site.example/contact.html";
	
	public static bool DEBUG;
	public static bool STORYMODE;
	
	public bool showDebug;
	public UIInput inputPanel;
	public string gameHost = "http://mygame.com/game.unity3d";
	
	public bool siteLock;
	
	public static string PLAYER_NAME = "ENTER YOUR NAME";
	
	public static int CUR_LEVEL;
	
	#region DEBUG
	public bool deleteSaves;
	#endregion
	
	
	private static Dictionary<string, int> te;
	
	private void Awake () {
		DEBUG = showDebug;
		if(siteLock) SiteLock();
		
		if (PlayerPrefs.HasKey("tester_id")){
			PLAYER_NAME = PlayerPrefs.GetString("tester_id");
			// A saved name exists, so the localization component on the input label is switched
			// off while that name is shown.
			inputPanel.label.GetComponent<SL_NGUILabel>().enabled = false;
		}
		
	}
	
	// Use this for initialization
	private void Start () {
		GetPlayerName();
		
		inputPanel.activeColor = new Color(0.3f, 0.8f, 0.7f, 1.0f);
		inputPanel.text = PLAYER_NAME;
		
		if (NGooglePlayServices.UserLogged()){
			// Only a name that is empty or still one of the placeholder texts from GetPlayerName
			// is replaced, so a name the player typed is kept.
			if (inputPanel.text == "ENTER YOUR NAME" || inputPanel.text == "ВВЕДИТЕ ВАШЕ ИМЯ" || inputPanel.text == "ВВЕДІТЬ ВАШЕ ІМ'Я" || inputPanel.text == "NAMEN EINGEBEN" || inputPanel.text == string.Empty){
				PLAYER_NAME = NGooglePlayServices.UserName();
				SetPlayerName(PLAYER_NAME);
			}
		}
		
		if (Parse.ParseUser.CurrentUser != null){
			Parse.ParseUser.LogOut();
		}
		
		if (PlayerPrefsBase.GetBool("powerSave_enabled")){
			// Power-save mode caps rendering at 33 frames per second; otherwise the cap is 60.
			Application.targetFrameRate = 33;
		} else {
			Application.targetFrameRate = 60;
		}
		
		StoryLine();
	}
	
	// Update is called once per frame
	private void Update () {
		// Inspector toggle that clears all saved prefs, then resets itself so the clearing runs
		// only once.
		if(deleteSaves){
			PlayerPrefsManager.DeleteAllPrefs();
			deleteSaves = false;
		}
	}
	
	public void SetPlayerName(string _input){
		PLAYER_NAME = _input;
		PlayerPrefs.SetString("tester_id", PLAYER_NAME);
		
		inputPanel.text = _input;
		inputPanel.label.GetComponent<SL_NGUILabel>().enabled = false;
	}
	
	private void SiteLock(){
		
		bool fakeFlag = false;
		
		if (Application.isWebPlayer){
			
			// Either mismatch sets fakeFlag: the source value differing from gameHost, or the full
			// page URL differing from it when compared case-insensitively.
			if (Application.srcValue != gameHost){
				fakeFlag = true;
			}
			
			if (string.Compare(Application.absoluteURL, gameHost, true) != 0){
				fakeFlag = true;
			}
			
			if (fakeFlag) {
				Application.OpenURL("http://www.google.com");
			}
			
		}
	}
	
	private void StoryLine(){
		STORYMODE = PlayerPrefsBase.GetBool("storymode");
	}
	
	private void GetPlayerName(){
		
		// Skipped once a name has been saved, because the placeholder only matters before the
		// first entry.
		if (PlayerPrefs.HasKey("tester_id")) return;
		
		switch (LanguageManager.Instance.LoadedLanguage){
			case "en":
				inputPanel.defaultText = "ENTER YOUR NAME";
				break;
			case "ru":
				inputPanel.defaultText = "ВВЕДИТЕ ВАШЕ ИМЯ";
				break;
			case "uk":
				inputPanel.defaultText = "ВВЕДІТЬ ВАШЕ ІМ'Я";
				break;
			case "de":
				inputPanel.defaultText = "NAMEN EINGEBEN";
				break;
			default:
				inputPanel.defaultText = "ENTER YOUR NAME";
				break;
		}
		
	}
	
	
}
