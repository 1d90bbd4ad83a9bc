/*
 * Loads news for the RallaDorSays panel. On enable, when online and the server config is in use,
 * it picks a URL by language and fetches it if the news is server-hosted and not yet loaded. The
 * content, link and button flag go into RallaDorSays statics. On every path the parent is finally
 * sent PickContent.
 */
using UnityEngine;
using System.Collections;

public class RallaDorSaysContent : MonoBehaviour 
{
	public string contentUrl = "https://files.example/GravityBeats/cfg/rallador.gb";
	private string enContentUrl = "https://files.example/GravityBeats/cfg/rallador.gb";
	private string ruContentUrl = "https://files.example/GravityBeats/cfg/localized_news/rallador_ru.gb";
	private string uaContentUrl = "https://files.example/GravityBeats/cfg/localized_news/rallador_ua.gb";
	private string testContentUrl = "https://files.example/GravityBeats/cfg/test_cfg/test_rallador.gb";
	
	public static int CURRENT_NEWS = 0;
	public static bool GOT_NEWS = false;
	
	/// <summary>
	/// Static and null at first, so the first enable counts as a language change.
	/// </summary>
	private static string tempLocale = null;
	private bool isProcessing = false;
	
	private void OnEnable()
	{
	if(NGooglePlayServices.InternetLive() && ServerConfig.GAME_STARTED && ServerConfig.useServerConfig)
		{
			// "ru" and "uk" get their own files and any other language gets the English one; the
			// test URL then overrides all three.
			switch(SmartLocalization.LanguageManager.Instance.LoadedLanguage)
			{
				case "ru":
					contentUrl = ruContentUrl;
					break;
				case "uk":
					contentUrl = uaContentUrl;
					break;
				default:
					contentUrl = enContentUrl;
					break;
			}
			if(ServerConfig.useTestConfig)
			{
				contentUrl = testContentUrl;
			}
			if(tempLocale != SmartLocalization.LanguageManager.Instance.LoadedLanguage)
			{
				// Server-hosted ids are those above PREMADE_CONTENT_COUNT, plus id 2.
				if(RallaDorSays.NEWS_ID > RallaDorSays.PREMADE_CONTENT_COUNT || RallaDorSays.NEWS_ID == 2)
				{
					StartCoroutine(ContentGET());
				}
				tempLocale = SmartLocalization.LanguageManager.Instance.LoadedLanguage;
			}
			// Both branches can start a fetch in one enable. The first fetch sets isProcessing
			// before its first yield, so the second exits at once.
			if((RallaDorSays.NEWS_ID > RallaDorSays.PREMADE_CONTENT_COUNT || RallaDorSays.NEWS_ID == 2) && RallaDorSays.NEWS_ID != CURRENT_NEWS)
			{
				StartCoroutine(ContentGET());
			}
			else
			{
				transform.parent.SendMessage("PickContent");
			}
		}
		else
		{
			transform.parent.SendMessage("PickContent");
		}
	}
	
	// A fetch stopped by the disable must not block the next one; OnEnable fetches again.
	private void OnDisable()
	{
		isProcessing = false;
	}
	
	private IEnumerator ContentGET()
	{
		if(isProcessing)
			yield break;
		
		isProcessing = true;
		WWW www = new WWW(contentUrl);
		yield return www;
		// On a failed request nothing is stored and CURRENT_NEWS stays, so the next enable tries
		// again.
		if (www.error == null)
		{
			// For id 2 only the link and button flag come from the server; the body text is kept.
			if(RallaDorSays.NEWS_ID != 2)
			{
				RallaDorSays.ONLINE_CONTENT = www.text.After("content=");
			}
			// Each value runs from its key to the end of its line; a missing key reads empty, and a
			// showBtn that is not true or false hides the button.
			RallaDorSays.CONTENT_LINK = ServerConfig.ConfigValue(www.text, "btnLink=");
			bool.TryParse(ServerConfig.ConfigValue(www.text, "showBtn="), out RallaDorSays.CONTENT_BUTTON);
			CURRENT_NEWS = RallaDorSays.NEWS_ID;
			GOT_NEWS = true;
		}
		www.Dispose();
		transform.parent.SendMessage("PickContent");
		isProcessing = false;
	}
}
