using UnityEngine;
using System.Collections;

/// <summary>
/// News panel. NEWS_ID 0–5 picks built-in text; higher ids show ONLINE_CONTENT.
/// </summary>
public class RallaDorSays : MonoBehaviour {
	//News ID to send to ALL users
	public static int NEWS_ID;
	
	//Premade Content count
	public static int PREMADE_CONTENT_COUNT = 5;
	
	//Store custom news content here
	public static string ONLINE_CONTENT;
	
	//Store custom left button link here
	public static string CONTENT_LINK;
	//Specify the button to show (false = contact, true = check it out!)
	public static bool CONTENT_BUTTON;
	
	//Contains the name of what a mod unlocks (used in support_code)
	public static string UNLOCK_NAME;
	
	//Test or Server config
	public string idUrl = "https://files.example/cfg/id.gb";
	private string testIdUrl = "https://files.example/cfg/test_cfg/test_id.gb";
	
	private bool initialized = false;
	
	//Our labels
	private UILabel lbl_greeting;
	private UILabel lbl_content;
	//Contact & Check it out buttons
	private Transform btn_link;
	private Transform btn_contact;
	
	private string unlockName;
	
	//Used for notifying
	public static int LAST_NEWS_ID;
	private Transform btn_ralladorNews;
	
	/// <summary>
	/// Missing keys read as 0, which matches "no news".
	/// </summary>
	void Awake() {
		//Get last ID from storage
		LAST_NEWS_ID = PlayerPrefs.GetInt("last_news_id");
	}
	
	void Start () {
		if (ServerConfig.useTestConfig) idUrl = testIdUrl;
		
		// NEWS_ID is fetched only when online with server config on; otherwise it keeps its
		// current value.
		if (NGooglePlayServices.InternetLive () && ServerConfig.useServerConfig && ServerConfig.GAME_STARTED)
			StartCoroutine(GetNewsID());
		
		//Get labels
        lbl_greeting = transform.FindChild("Content/lbl_greeting").GetComponent<UILabel>();
        lbl_content = transform.FindChild("Content/lbl_content").GetComponent<UILabel>();
        
		//000 CUSTOM CHECK IT OUT CODE 000
		btn_link = transform.FindChild("Content/btn_link");
		//Get contact button
		btn_contact = transform.FindChild("Content/btn_contact");
		
		// Looked up on the parent, so this panel must sit beside a btn_rallador/news child.
		btn_ralladorNews = transform.parent.Find("btn_rallador/news");
		
        //Update our name label
		if(Preload.PLAYER_NAME == "ENTER YOUR NAME" || Preload.PLAYER_NAME == string.Empty){
			//Set default name
			lbl_greeting.text = "Hey there Prophet,";
		} else {
			//Set player name
        	lbl_greeting.text = "Hey there "+Preload.PLAYER_NAME+",";
		}
		
		//initialized, update labels
        initialized = true;
        // Runs once here, after the labels are cached; any earlier call returns without changes.
        PickContent();
    }

	void PickContent () {
		//Wait until initialized
		if(!initialized) return;
		
		//Use a switch statement for pre-made content
		switch(NEWS_ID) {
			//Default content
			case 0:
				lbl_content.text = "There are currently no news available.\n\nWe will notify you about upcoming updates, events, mini games and so on, so stay tuned!";
			break;
			
			//Default content
			case 1:
				lbl_content.text = "The " +
					"[FF0000]Secret Level[-] is here! To access it, you should pass levels 6 - 7 - 3; in that order. " +
					"The first five people who beat the Secret Level will receive [FFFF00]NO ADS[-] unlock. " +
				"\n\nContact us to claim your prize. Good luck!";
			break;
			
			//Gotta catch em al
			case 2:
				lbl_content.text = "Today we will be giving away " +
					"5 keys for some "+UNLOCK_NAME+" unlocks." +
				"\n\nAnd your goal will be to find them somewhere " +
					"in levels from 1 to 13." +
				"\n\nKeep looking around, good luck!";
			break;
			
			case 3:
				lbl_content.text = 
					"The Prophets have taken all the codes." +
				"\n\nThank you so much for participating,\nand keep on crashing!";
			break;
				
			case 4:
				lbl_content.text = 
					"[FF0000]The game is undergoing maintenance.[-]" +
				"\n\nGoogle Play services such as Leaderboards and Achievements won't be available for this duration." +
				"\n\nSorry for the inconvenience.";
			break;

			case 5:
				// Exact string comparison, so any version text that differs counts as outdated.
				if(Application.version!=ServerConfig.NEWEST_VERSION){
					lbl_content.text = 
						"Google Play services are back up." +
					"\n\nPlease update the game to the [FFFF00]"+ServerConfig.NEWEST_VERSION+"[-] version by following the link below." +
					"\n\nThank you for your patience, and keep on crashing!";
				} else {
					lbl_content.text = 
						"Google Play services are back up." +
					"\n\nAnd your game is [FFFF00]up to date[-]." +
					"\n\nThank you for your patience, and keep on crashing!";
				}
			break;
				
		} //End switch
		
		// Negative ids match no case and leave the label text unchanged.
		if(NEWS_ID>PREMADE_CONTENT_COUNT) {
			if(!RallaDorSaysContent.GOT_NEWS) {
				lbl_content.text = "Getting news. Please wait..."+
				"\n\nIf it takes too long to respond, please check your internet connection. Or try again later." +
				"\n\nThank you!";
			} else {
				lbl_content.text = ONLINE_CONTENT;
			}
		}
		
		
		if(CONTENT_BUTTON) {
			btn_link.gameObject.SetActive(true);
			btn_contact.gameObject.SetActive(false);
		} else {
			btn_link.gameObject.SetActive(false);
			btn_contact.gameObject.SetActive(true);
		}
		
	}//End function
	
	void OnButton() {
		if(MenuSwitcher.isCreditsOpen) {
			GameObject.FindWithTag("MenuSwitcher").SendMessage("Credits");
		}
		
		// Marks news as seen only when the panel is being opened. The stored copy is written only
		// while online.
		if(!transform.FindChild("Content").gameObject.active && LAST_NEWS_ID!=NEWS_ID) {
			LAST_NEWS_ID = NEWS_ID;
			
			if (NGooglePlayServices.InternetLive ()) {
				PlayerPrefs.SetInt("last_news_id",NEWS_ID);
				PlayerPrefs.Save();
			}
			
		}
		
		if(btn_ralladorNews.gameObject.active)
			btn_ralladorNews.gameObject.SetActive(false);
		
		transform.FindChild("Content").gameObject.active = !transform.FindChild("Content").gameObject.active;
		
	}
	
	/// <summary>
	/// Shows the news badge for unseen news. Id 4 also opens the panel and saves it as seen.
	/// </summary>
	void NewsNotificator() {
		if(NEWS_ID==0) return;
		
		if(LAST_NEWS_ID != NEWS_ID) {
			btn_ralladorNews.gameObject.SetActive(true);
			
			if(NEWS_ID==4) {
				transform.FindChild("Content").gameObject.SetActive(true);
				if(NGooglePlayServices.InternetLive()) {
					PlayerPrefs.SetInt("last_news_id",NEWS_ID);
					PlayerPrefs.Save();
				}
			}
			
		}

	}
	
	void OnLinkButton() {
		//Common Use
		Application.OpenURL(CONTENT_LINK);
	}
	
	//Contact devs
	void ContactButton() {
		//Common use
		Application.OpenURL("http://game-site.example/contact.html");
	}
	
	//Get ID from server
	IEnumerator GetNewsID () {
		// idUrl must be final before this runs, which is why Start swaps in the test URL first.
		WWW www = new WWW(idUrl);
		yield return www;
		if(www.error == null) {
			// Text that is no number reads as news 0, no news.
			int.TryParse(www.text, out NEWS_ID);
		}
		NewsNotificator();
		if(Preload.DEBUG) Debug.Log("News ID: " + NEWS_ID);
		yield return new WaitForSeconds(1);
	}
}
