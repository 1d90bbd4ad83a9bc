/*
 * Mirrors saved unlocks into four static flags that other scripts read. Each buy button and each
 * promo name ends in Unlock, which writes the pref as "true", saves, and re-reads every flag, so
 * the flags follow the prefs at once; Awake does the first read. The levels pref feeds no flag
 * here.
 */
using UnityEngine;

public class InGameShop : MonoBehaviour
{
	public static bool GOLDEN_SHIP;
	public static bool GOLDEN_KEY;
	public static bool GOLDEN_SHIELD;
	public static bool UNLOCK_ADS;
	
	void Awake()
	{
		Checker();
	}
	
	/// <summary>
	/// Reads what is unlocked; "all_in" grants everything.
	/// </summary>
	public void Checker()
	{
		ReadUnlocks();
	}
	
	public void LetsUnlockADS()
	{
		Unlock("ads_unlock");
	}
	
	public void LetsUnlockGoldenShip()
	{
		Unlock("golden_ship");
	}
	
	public void LetsUnlockGoldenKey()
	{
		Unlock("golden_key");
	}
	
	public void LetsUnlockGoldenShield()
	{
		Unlock("golden_shield");
	}
	
	public void LetsUnlockAllLevels()
	{
		Unlock("levels_unlock");
	}
	
	/// <summary>
	/// Unlocks by the feature names the promo codes carry; unknown names unlock nothing.
	/// </summary>
	public static void UnlockNewAbility(string reference)
	{
		// Promo names differ from pref keys in two cases, no_ads and unlock_levels, and the
		// combined name writes two prefs, each with its own save and re-read.
		switch(reference)
		{
			case "no_ads":
				Unlock("ads_unlock");
				break;
			case "golden_ship":
			case "golden_key":
			case "golden_shield":
				Unlock(reference);
				break;
			case "unlock_levels":
				Unlock("levels_unlock");
				break;
			case "gship_and_gkey":
				Unlock("golden_ship");
				Unlock("golden_key");
				break;
		}
	}
	
	private static void Unlock(string prefKey)
	{
		PlayerPrefsBase.SetBool(prefKey, true);
		PlayerPrefsBase.Save();
		ReadUnlocks();
	}
	
	private static void ReadUnlocks()
	{
		bool allIn = PlayerPrefsBase.GetBool("all_in");
		GOLDEN_SHIP = allIn || PlayerPrefsBase.GetBool("golden_ship");
		GOLDEN_KEY = allIn || PlayerPrefsBase.GetBool("golden_key");
		GOLDEN_SHIELD = allIn || PlayerPrefsBase.GetBool("golden_shield");
		UNLOCK_ADS = allIn || PlayerPrefsBase.GetBool("ads_unlock");
	}
}
