// Stand-in for SmartLocalization's NGUI label component: while enabled, it puts the text of its key
// in the loaded language on the UILabel of its object, at start and on every language change.
using SmartLocalization;
using UnityEngine;

public class SL_NGUILabel : MonoBehaviour
{
	public string localizedKey;

	void OnEnable()
	{
		LanguageManager.Instance.OnChangeLanguage += OnChangeLanguage;
	}

	void Start()
	{
		OnChangeLanguage(LanguageManager.Instance);
	}

	void OnDisable()
	{
		if (LanguageManager.HasInstance) LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
	}

	void OnChangeLanguage(LanguageManager languageManager)
	{
		GetComponent<UILabel>().text = languageManager.GetTextValue(localizedKey);
	}
}
