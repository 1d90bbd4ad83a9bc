using UnityEngine;
using System.Collections;

public class ServerConfig : MonoBehaviour 
{
	//True once the first scene made this object
	public static bool GAME_STARTED = false;

	//Read the config from the server, and its test file instead
	public static bool useServerConfig = true;
	public static bool useTestConfig = false;

	//Values from the server config
	public static string NEWEST_VERSION;
	public static bool MAINTENANCE;
	public static bool SHOW_EVERYPLAY_BTN;

	//Minutes played
	public static int TOTAL_TIME_SPEND;

	public string configUrl = "https://files.example/cfg/config.gb";
	private string testConfigUrl = "https://files.example/cfg/test_cfg/test_config.gb";

	void Awake () 
	{
		//A later menu load made a copy: the first one stays
		if(GAME_STARTED)
		{
			Destroy(gameObject);
			return;
		}
		GAME_STARTED = true;
		DontDestroyOnLoad(gameObject);
		TOTAL_TIME_SPEND = PlayerPrefs.GetInt("total_time_spend");

		if(useTestConfig) configUrl = testConfigUrl;
		if(NGooglePlayServices.InternetLive() && useServerConfig)
			StartCoroutine(GetConfig());
		StartCoroutine(CountTime());
	}

	IEnumerator GetConfig () 
	{
		WWW www = new WWW(configUrl);
		yield return www;
		if(www.error == null)
		{
			NEWEST_VERSION = ConfigValue(www.text, "version=");
			MAINTENANCE = bool.Parse(ConfigValue(www.text, "maintenance="));
			SHOW_EVERYPLAY_BTN = bool.Parse(ConfigValue(www.text, "everyplay_btn="));
		}
		if(Preload.DEBUG) Debug.Log("Newest version: " + NEWEST_VERSION + ", maintenance: " + MAINTENANCE);
	}

	//A key's value runs to the end of its line
	public static string ConfigValue (string _text, string _key) 
	{
		string value = _text.After(_key);
		int end = value.IndexOf("\n");
		return (end < 0 ? value : value.Substring(0, end)).Trim();
	}

	IEnumerator CountTime () 
	{
		while(true)
		{
			yield return new WaitForSeconds(60);
			TOTAL_TIME_SPEND++;
			PlayerPrefs.SetInt("total_time_spend", TOTAL_TIME_SPEND);
			PlayerPrefs.Save();
		}
	}
}
