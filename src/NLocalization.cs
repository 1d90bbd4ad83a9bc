using UnityEngine;
using SmartLocalization;

public class NLocalization : MonoBehaviour
{
	public static string LOCALE_LANG = "en";
	public static bool isLocaleOpen;
	
	public GameObject localizationWindow;
	
	/// <summary>
	/// The language buttons send their index into this list.
	/// </summary>
	private string[] languages = {"en", "ru", "uk", "de", "en-PH"};
	
	void Awake()
	{
		// The saved choice wins; without one the system language is used if the game has it.
		if(PlayerPrefs.HasKey("locale_lang"))
		{
			LOCALE_LANG = PlayerPrefs.GetString("locale_lang");
		}
		else
		{
			switch(Application.systemLanguage)
			{
				case SystemLanguage.Russian:
					LOCALE_LANG = "ru";
					break;
				case SystemLanguage.Ukrainian:
					LOCALE_LANG = "uk";
					break;
				case SystemLanguage.German:
					LOCALE_LANG = "de";
					break;
				default:
					LOCALE_LANG = "en";
					break;
			}
		}
		LanguageManager.Instance.ChangeLanguage(LOCALE_LANG);
		
		isLocaleOpen = false;
		localizationWindow.SetActive(false);
	}
	
	void LocalizationWindow()
	{
		isLocaleOpen = !isLocaleOpen;
		localizationWindow.SetActive(isLocaleOpen);
	}
	
	void ChangeLanguage(int _language)
	{
		LOCALE_LANG = languages[_language];
		PlayerPrefs.SetString("locale_lang", LOCALE_LANG);
		PlayerPrefs.Save();
		LanguageManager.Instance.ChangeLanguage(LOCALE_LANG);
	}
}
