/*
 * Shows a random numbered tip in the level-select tips label, changing it every seven seconds and
 * at once whenever the language changes.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class NTips : MonoBehaviour
{
	private UILabel tips_label;
	private string tipToShow;
	private int totalAmountOfHints = 29;
	private int randomTipNumber = 1;
	private LanguageManager langMan;
	private bool isUpdating = false;
	
	private string GetTip() 
	{
		// The upper bound is exclusive, so 1 to 29.
		randomTipNumber = UnityEngine.Random.Range(1, totalAmountOfHints + 1);
		// For example, a draw of 7 reads Tips.Tip7 and shows the TipNumber text, then "7: " and
		// the tip.
		tipToShow = langMan.GetTextValue("Tips.Tip" + randomTipNumber);
		return (langMan.GetTextValue("Tips.TipNumber")) + randomTipNumber + ": " + tipToShow;
	}
	private IEnumerator Start()
	{
		if(isUpdating) yield break;
		
		// Found before the handler call below, because that handler writes to this label.
		tips_label = GameObject.Find("3D Menu/Camera/Anchor/MenuSwitcher/Levels/tips_label").GetComponent<UILabel>();
		
		langMan = LanguageManager.Instance;
		langMan.OnChangeLanguage += OnChangeLanguage;
		OnChangeLanguage(langMan);
		
		while(true)
		{
			tips_label.text = GetTip();
			yield return new WaitForSeconds(7);
		}
	}
	
	private void OnDestroy()
	{
		if(langMan != null) langMan.OnChangeLanguage -= OnChangeLanguage;
	}
	
	private void OnChangeLanguage(LanguageManager langMan)
	{
		tips_label.text = GetTip();
	}
}
