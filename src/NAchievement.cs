/*
 * Fills one achievement entry whose object name is its 1-based number. It shows the unlocked art
 * when LevelLogic marks the achievement unlocked, and takes the name and description text from
 * AchieveMenu, refreshing them whenever the language changes.
 */
using UnityEngine;
using SmartLocalization;

public class NAchievement : MonoBehaviour 
{
	private UILabel achievementName;
	private UILabel description;
	
	private Transform locked;
	private Transform get;
	
	private AchieveMenu transAchieves;
	
	private void Start()
	{	
		transAchieves = GameObject.FindGameObjectWithTag("PRELOAD").GetComponent<AchieveMenu>();
		
		achievementName = transform.Find("name").GetComponent<UILabel>();
		achievementName.lineWidth = 354;
		
		description = transform.Find("description").GetComponent<UILabel>();
		
		locked = transform.Find("locked");
		get = transform.Find("get");
		
		UnlockAchievement();
		GetDescription();
		GetName();

		LanguageManager langMan = LanguageManager.Instance;
		langMan.OnChangeLanguage += OnChangeLanguage;
		// Calling the handler once right away also sets AchieveMenu.updateLangMan for the current
		// language.
		OnChangeLanguage( langMan );
	}

	public void UnlockAchievement()
	{
		// An object named "3" reads unlockedAchieves[2]; a locked achievement is left as the scene
		// set it.
		if(LevelLogic.unlockedAchieves[int.Parse(name) - 1])
		{
			locked.gameObject.SetActive(false);
			get.gameObject.SetActive(true);
		}
	}
	
	private void GetName()
	{
		achievementName.text = transAchieves.GetAchievementName(int.Parse(name));
	}
	
	private void GetDescription()
	{
		description.text = transAchieves.GetAchievementDescription(int.Parse(name));
	}
	void OnDestroy(){
		if( LanguageManager.HasInstance ){
			LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
		}
	}
	void OnChangeLanguage( LanguageManager languageManager ){
		AchieveMenu.updateLangMan = true;
		GetName();
		GetDescription();
	}
}
