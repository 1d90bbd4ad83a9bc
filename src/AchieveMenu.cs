/*
 * Loads achievement unlock flags and lifetime totals from PlayerPrefs, and turns achievement
 * numbers 1–36 into localized names and descriptions. Start fetches the language manager and does
 * a first load. After that, Update reloads only when REFRESH_ACHIEVEMENTS is set and refetches the
 * manager when updateLangMan is set, clearing each flag as it is handled. Progress descriptions
 * embed the cached totals capped at each goal, so they show the values from the last reload;
 * achievement 8 reloads first. Both lookup methods write into one shared achieveText field and
 * return it.
 */
using UnityEngine;

public class AchieveMenu : MonoBehaviour 
{	
	/// <summary>
	/// Setting this static flag makes the menu reload unlock state and totals on its
	/// next Update.
	/// </summary>
	public static bool REFRESH_ACHIEVEMENTS = false; // UPDATE ACHIEVEMENTS

	/// <summary>
	/// Shared result of both lookup methods. A number with no case leaves it unchanged, so such a
	/// call returns the previous call's text, or null before any match.
	/// </summary>
	private string achieveText;
	private int lockUnlockNumber;
	
	/// <summary>
	/// Start fetches the language manager and clears this flag; set it to pick up a changed
	/// language.
	/// </summary>
	public static bool updateLangMan = true;
	
	/// <summary>
	/// Lifetime totals that FindUnlockedAchieves reads from PlayerPrefs. Missing keys read as 0, so
	/// a fresh install shows zero progress.
	/// </summary>
	private int total_ship_crashed;
	private float total_points_gained;
	private int total_discs_delivered;
	
	/// <summary>
	/// Lifetime points in whole millions, set by FindUnlockedAchieves. It feeds the progress text
	/// of achievements 20, 32 and 9.
	/// </summary>
	private int total_points_short;
	
	/// <summary>
	/// Each of these nine fields is the matching total capped at its goal, and is written and read
	/// only inside its own GetAchievementDescription case.
	/// </summary>
	private int _howMuchCrashed10;
	private int _howMuchCrashed100;
	private int _howMuchCrashed1000;

	private int _howMuchPoints10m;
	private int _howMuchPoints50m;
	private int _howMuchPoints100m;
	
	private int _howMuchDelivered10;
	private int _howMuchDelivered100;
	private int _howMuchDelivered1000;
	
	/// <summary>
	/// Null until UpdateLangManager runs from Start, so the lookup methods need Start to have run
	/// first.
	/// </summary>
	private SmartLocalization.LanguageManager langManager = null;
	
	
	void Start ()
	{
		UpdateLangManager();
		FindUnlockedAchieves();
	}
	
	/// <summary>
	/// Stores the current LanguageManager singleton. Lookups made after a language change use it
	/// only once updateLangMan has been set and Update has called this again.
	/// </summary>
	void UpdateLangManager()
	{
		langManager = SmartLocalization.LanguageManager.Instance;
		updateLangMan = false;
	}
	
	void Update () 
	{
		// Checked every frame, and cleared before reloading, so each setting of the flag causes
		// one reload.
		if(REFRESH_ACHIEVEMENTS)
		{
			REFRESH_ACHIEVEMENTS = false;
			FindUnlockedAchieves();
		}
		
		if(updateLangMan)
		{
			UpdateLangManager();
		}
	}
	
	void FindUnlockedAchieves()
	{
		// PlayerPrefs keys are 1-based and the array is 0-based. Index 0 holds "achievement_1" and
		// index TOTAL_ACHIEVES-1 holds the last, so LevelLogic.unlockedAchieves needs at least
		// TOTAL_ACHIEVES entries.
		for(int i = 0; i < Achievements.TOTAL_ACHIEVES; i++)
		{
			LevelLogic.unlockedAchieves[i] = PlayerPrefsBase.GetBool("achievement_" + (i+1));
		}
		
		total_ship_crashed = PlayerPrefs.GetInt("total_ship_crashed");
		total_ship_crashed = PlayerPrefs.GetInt("total_ship_crashed");
		
		total_points_gained = PlayerPrefs.GetFloat("total_points_gained");
		// Rounds to the nearest million: 2,400,000 gives 2 and 2,600,000 gives 3. Any total of
		// 1,000,000 or less gives 0, while 1,000,001 rounds to 1.
		if(total_points_gained > 1000000.0f)
		{
			total_points_short = Mathf.RoundToInt(total_points_gained/1000000.0f);
		}
		else 
		{
			total_points_short = 0;
		}
		
		total_discs_delivered = PlayerPrefs.GetInt("total_discs_delivered");
		
		// Logs only when the game is paused and Preload.DEBUG is on, so menu refreshes outside
		// pause stay silent.
		if(Player.state == Player.STATE.PAUSE && Preload.DEBUG)
		{
			Debug.Log("*** REFRESH ACHIEVES");
		}
	}
	
	/// <summary>
	/// Most cases return the plain "Achievement.&lt;n&gt;" text. Cases 18, 19, 31, 8, 20, 32, 9,
	/// 21, 33 and 10 build a string with a progress count, a goal and an XP reward instead.
	/// </summary>
	public string GetAchievementDescription(int _achieve)
	{
		switch(_achieve)
		{
		case 1: // FIRST!
			achieveText = langManager.GetTextValue("Achievement.1");
			break;
		case 13:
			achieveText = langManager.GetTextValue("Achievement.13");
			break;
		case 25:
			achieveText = langManager.GetTextValue("Achievement.25");
			break;
			
		case 2: // Bullet Time
			achieveText = langManager.GetTextValue("Achievement.2");
			break;
		case 14:
			achieveText = langManager.GetTextValue("Achievement.14");
			break;
		case 26:
			achieveText = langManager.GetTextValue("Achievement.26");
			break;
			
		case 3: // Score Hunter I
			achieveText = langManager.GetTextValue("Achievement.3");
			break;
		case 15:
			achieveText = langManager.GetTextValue("Achievement.15");
			break;
		case 27:
			achieveText = langManager.GetTextValue("Achievement.27");
			break;
			
		case 4: // Faster and Faster
			achieveText = langManager.GetTextValue("Achievement.4");
			break;
		case 16:
			achieveText = langManager.GetTextValue("Achievement.16");
			break;
		case 28:
			achieveText = langManager.GetTextValue("Achievement.28");
			break;
			
		case 5: // Kick Seat Flight
			achieveText = langManager.GetTextValue("Achievement.5");
			break;
		case 17:
			achieveText = langManager.GetTextValue("Achievement.17");
			break;
		case 29:
			achieveText = langManager.GetTextValue("Achievement.29");
			break;
			
		case 6: // Night Train Riding
			achieveText = langManager.GetTextValue("Achievement.6");
			break;
		case 18:
			int _forACHIEVEMENTtotalSpendMinutes;
			// Progress is capped at 60 minutes in the "(n/60)" count, while the second line shows the
			// uncapped total.
			if(ServerConfig.TOTAL_TIME_SPEND <= 60)
			{
				_forACHIEVEMENTtotalSpendMinutes = ServerConfig.TOTAL_TIME_SPEND;
			}
			else 
			{
				_forACHIEVEMENTtotalSpendMinutes = 60;
			}
			// Example: with 75 minutes spent, the count reads "(60/60" plus the minutes word, and
			// the second line shows 75.
			achieveText = langManager.GetTextValue("Achievement.18A") + "\n(" + _forACHIEVEMENTtotalSpendMinutes + "/60" + langManager.GetTextValue("Achievement.Minutes") + ") (1500xp)\n" + langManager.GetTextValue("Achievement.18B")  + ServerConfig.TOTAL_TIME_SPEND + " " + langManager.GetTextValue("Achievement.Minutes");
			break;
		case 30:
			achieveText = langManager.GetTextValue("Achievement.30");
			break;
			
		case 7: // Explorer of the universe
			achieveText = langManager.GetTextValue("Achievement.7");
			break;
		case 19:
			
			// Example with 37 crashes: this case shows (10/10), case 31 shows (37/100) and case 8
			// shows (37/1000).
			if(total_ship_crashed <= 10)
			{
				_howMuchCrashed10 = total_ship_crashed;
			}
			else 
			{
				_howMuchCrashed10 = 10;
			}
			
			achieveText = langManager.GetTextValue("Achievement.Crash") + " 10 " + langManager.GetTextValue("Achievement.TimesTotal") + " (" + _howMuchCrashed10 + "/10) (1000xp)";
			break;
		case 31:
			
			if(total_ship_crashed <= 100)
			{
				_howMuchCrashed100 = total_ship_crashed;
			}
			else 
			{
				_howMuchCrashed100 = 100;
			}
			
			achieveText = langManager.GetTextValue("Achievement.Crash") + " 100 " + langManager.GetTextValue("Achievement.TimesTotal") + " (" + _howMuchCrashed100 + "/100) (2500xp)";
			break;
			
		case 8: // Spaceship Buster Master!
			// Reloads from PlayerPrefs before building the text, so this case alone reflects
			// totals saved since the last refresh. It also rewrites LevelLogic.unlockedAchieves.
			FindUnlockedAchieves();
			if(total_ship_crashed <= 1000)
			{
				_howMuchCrashed1000 = total_ship_crashed;
			}
			else 
			{
				_howMuchCrashed1000 = 1000;
			}
			
			achieveText = langManager.GetTextValue("Achievement.Crash") + " 1000 " + langManager.GetTextValue("Achievement.TimesTotal") + " (" + _howMuchCrashed1000 + "/1000) (3500xp)";
			break;
			
		case 20:
			
			// Uses the rounded millions. With total_points_short at 12, this case shows (10/10),
			// case 32 shows (12/50) and case 9 shows (12/100).
			if(total_points_short <= 10)
			{
				_howMuchPoints10m = total_points_short;
			}
			else 
			{
				_howMuchPoints10m = 10;
			}
				
			achieveText = langManager.GetTextValue("Achievement.Get") + " 10 " + langManager.GetTextValue("Achievement.TotalPoints") + " (" + _howMuchPoints10m + "/10" + langManager.GetTextValue("Achievement.Millions") + ")\n(2000xp)";
			break;
		case 32:
			
			if(total_points_short <= 50)
			{
				_howMuchPoints50m = total_points_short;
			}
			else 
			{
				_howMuchPoints50m = 50;
			}
				
			achieveText = langManager.GetTextValue("Achievement.Get") + " 50 " + langManager.GetTextValue("Achievement.TotalPoints") + " (" + _howMuchPoints50m +  "/50" + langManager.GetTextValue("Achievement.Millions") + ")\n(3500xp)";
			break;
		case 9:
			
			if(total_points_short <= 100)
			{
				_howMuchPoints100m = total_points_short;
			}
			else 
			{
				_howMuchPoints100m = 100;
			}
				
			achieveText = langManager.GetTextValue("Achievement.Get") + " 100 " + langManager.GetTextValue("Achievement.TotalPoints") + " (" + _howMuchPoints100m + "/100" + langManager.GetTextValue("Achievement.Millions") + ")\n(5000xp)";
			break;
			
		case 21: // Data Houri
			
			// Same capping as the crash tiers. With 250 discs delivered, the three cases show
			// (10/10), (100/100) and (250/1000).
			if(total_discs_delivered <= 10)
			{
				_howMuchDelivered10 = total_discs_delivered;
			}
			else 
			{
				_howMuchDelivered10 = 10;
			}
				
			achieveText = langManager.GetTextValue("Achievement.Deliver") + " 10 " + langManager.GetTextValue("Achievement.DataDiscs") + "\n(" + _howMuchDelivered10 + "/10) (1000xp)";
			break;
		case 33:
			
			if(total_discs_delivered <= 100)
			{
				_howMuchDelivered100 = total_discs_delivered;
			}
			else 
			{
				_howMuchDelivered100 = 100;
			}
			
			achieveText = langManager.GetTextValue("Achievement.Deliver") + " 100 " + langManager.GetTextValue("Achievement.DataDiscs") + "\n(" + _howMuchDelivered100 + "/100) (2000xp)";
			break;
		case 10:
			
			if(total_discs_delivered <= 1000)
			{
				_howMuchDelivered1000 = total_discs_delivered;
			}
			else 
			{
				_howMuchDelivered1000 = 1000;
			}
				
			achieveText = langManager.GetTextValue("Achievement.Deliver") + " 1000 " + langManager.GetTextValue("Achievement.DataDiscs") + "\n(" + _howMuchDelivered1000 + "/1000) (3000xp)";
			break;
			
		case 22: // Data Pardon?
			achieveText = langManager.GetTextValue("Achievement.22");
			break;
		case 34: // Extreme Damage..
			achieveText = langManager.GetTextValue("Achievement.34");
			break;
			
		case 11: // Doomed Helopad landing master
			achieveText = langManager.GetTextValue("Achievement.11");
			break;
		case 23: // Cruise Mode
			achieveText = langManager.GetTextValue("Achievement.23");
			break;
		case 35: // No Signal Mode
			achieveText = langManager.GetTextValue("Achievement.35");
			break;
			
		case 12: // MISSION COMPLETE!
			achieveText = langManager.GetTextValue("Achievement.12");
			break;
		case 24: // YOU MIGHT BE A HERO!
			achieveText = langManager.GetTextValue("Achievement.24");
			break;
		case 36: // YOU SAVED ME!
			achieveText = langManager.GetTextValue("Achievement.36");
			break;
		}
		// Returns the shared field, which is left over from an earlier call when no case matched.
		return(achieveText);
	}
	
	/// <summary>
	/// Each case 1–36 reads "AchieveName.&lt;n&gt;" with no progress text. It shares achieveText
	/// and the langManager precondition with the description lookup.
	/// </summary>
	public string GetAchievementName(int _achieve)
	{
		switch(_achieve)
		{
		case 1: // FIRST!
			achieveText = langManager.GetTextValue("AchieveName.1");
			break;
		case 13:
			achieveText = langManager.GetTextValue("AchieveName.13");
			break;
		case 25:
			achieveText = langManager.GetTextValue("AchieveName.25");
			break;
			
		case 2: // Bullet Time
			achieveText = langManager.GetTextValue("AchieveName.2");
			break;
		case 14:
			achieveText = langManager.GetTextValue("AchieveName.14");
			break;
		case 26:
			achieveText = langManager.GetTextValue("AchieveName.26");
			break;
			
		case 3: // Score Hunter I
			achieveText = langManager.GetTextValue("AchieveName.3");
			break;
		case 15:
			achieveText = langManager.GetTextValue("AchieveName.15");
			break;
		case 27:
			achieveText = langManager.GetTextValue("AchieveName.27");
			break;
			
		case 4: // Faster and Faster
			achieveText = langManager.GetTextValue("AchieveName.4");
			break;
		case 16:
			achieveText = langManager.GetTextValue("AchieveName.16");
			break;
		case 28:
			achieveText = langManager.GetTextValue("AchieveName.28");
			break;
			
		case 5: // Kick Seat Flight
			achieveText = langManager.GetTextValue("AchieveName.5");
			break;
		case 17:
			achieveText = langManager.GetTextValue("AchieveName.17");
			break;
		case 29:
			achieveText = langManager.GetTextValue("AchieveName.29");
			break;
			
		case 6: // Night Train Riding
			achieveText = langManager.GetTextValue("AchieveName.6");
			break;
		case 18:
			achieveText = langManager.GetTextValue("AchieveName.18");
			break;
		case 30:
			achieveText = langManager.GetTextValue("AchieveName.30");
			break;
			
		case 7: // Explorer of the universe
			achieveText = langManager.GetTextValue("AchieveName.7");
			break;
		case 19:
			achieveText = langManager.GetTextValue("AchieveName.19");
			break;
		case 31:
			achieveText = langManager.GetTextValue("AchieveName.31");
			break;
			
		case 8: // Spaceship Buster Master!
			achieveText = langManager.GetTextValue("AchieveName.8");
			break;
		case 20:
			achieveText = langManager.GetTextValue("AchieveName.20");
			break;
		case 32:
			achieveText = langManager.GetTextValue("AchieveName.32");
			break;
			
		case 9:
			achieveText = langManager.GetTextValue("AchieveName.9");
			break;
		case 21:
			achieveText = langManager.GetTextValue("AchieveName.21");
			break;
		case 33:
			achieveText = langManager.GetTextValue("AchieveName.33");
			break;
			
		case 10:
			achieveText = langManager.GetTextValue("AchieveName.10");
			break;
		case 22:
			achieveText = langManager.GetTextValue("AchieveName.22");
			break;
		case 34:
			achieveText = langManager.GetTextValue("AchieveName.34");
			break;
			
		case 11: // Doomed Helopad landing master
			achieveText = langManager.GetTextValue("AchieveName.11");
			break;
		case 23:
			achieveText = langManager.GetTextValue("AchieveName.23");
			break;
		case 35:
			achieveText = langManager.GetTextValue("AchieveName.35");
			break;
			
		case 12:
			achieveText = langManager.GetTextValue("AchieveName.12");
			break;
		case 24:
			achieveText = langManager.GetTextValue("AchieveName.24");
			break;
		case 36:
			achieveText = langManager.GetTextValue("AchieveName.36");
			break;
		}
		
		return(achieveText);
	}
}
