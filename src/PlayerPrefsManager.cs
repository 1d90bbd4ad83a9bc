/*
 * Seeds PlayerPrefs with defaults on first run: settings, 35 achievement flags, progress counters,
 * shop unlocks and misc options. The player_prefs key marks that seeding has happened. Booleans
 * are stored as "true" or "false" strings that readers must parse, as the click handler does with
 * show_intro. DeleteAllPrefs wipes every key, including the marker, so the next Awake of this
 * component reseeds everything.
 */
using UnityEngine;
using Parse;

[AddComponentMenu ("RallaDor/PlayerPrefs Manager")]

public class PlayerPrefsManager : MonoBehaviour {
	
	// Use this for initialization
	void Awake () {
	
		// player_prefs is written at the start of SetAllPrefs, so once it exists Awake never
		// overwrites stored values. It only fills in a missing lefty.
		if(!PlayerPrefs.HasKey("player_prefs")) {
			SetAllPrefs();
		}
		
		// Checked separately from the marker, so a store that has player_prefs but no lefty key
		// still gets a default of "false".
		if(!PlayerPrefs.HasKey("lefty")) {
			PlayerPrefs.SetString("lefty", "false");
		}
		
		// Forces the writes to disk now, covering the lefty default, which is set outside
		// SetAllPrefs.
		PlayerPrefs.Save();
		
	}
	
	void SetAllPrefs() {
		
		PlayerPrefs.SetString("player_prefs", "true");
		
		//Volumes
		PlayerPrefs.SetString("difficulty_level", "[FFFF00]EASY");
		PlayerPrefs.SetFloat("music_volume", 0.15f);
		PlayerPrefs.SetFloat("sound_volume", 0.7f);
		PlayerPrefs.SetString("powerSave_enabled", "false");
		
		//Bg Animations
		PlayerPrefs.SetString("bgAnime_enabled", "true");
		
		//Achievements
		PlayerPrefs.SetString("achievement_1", "false");
		PlayerPrefs.SetString("achievement_2", "false");
		PlayerPrefs.SetString("achievement_3", "false");
		PlayerPrefs.SetString("achievement_4", "false");
		PlayerPrefs.SetString("achievement_5", "false");
		PlayerPrefs.SetString("achievement_6", "false");
		PlayerPrefs.SetString("achievement_7", "false");
		PlayerPrefs.SetString("achievement_8", "false");
		PlayerPrefs.SetString("achievement_9", "false");
		PlayerPrefs.SetString("achievement_10", "false");
		PlayerPrefs.SetString("achievement_11", "false");
		PlayerPrefs.SetString("achievement_12", "false");
		PlayerPrefs.SetString("achievement_13", "false");
		PlayerPrefs.SetString("achievement_14", "false");
		PlayerPrefs.SetString("achievement_15", "false");
		PlayerPrefs.SetString("achievement_16", "false");
		PlayerPrefs.SetString("achievement_17", "false");
		PlayerPrefs.SetString("achievement_18", "false");
		PlayerPrefs.SetString("achievement_19", "false");
		PlayerPrefs.SetString("achievement_20", "false");
		PlayerPrefs.SetString("achievement_21", "false");
		PlayerPrefs.SetString("achievement_22", "false");
		PlayerPrefs.SetString("achievement_23", "false");
		PlayerPrefs.SetString("achievement_24", "false");
		PlayerPrefs.SetString("achievement_25", "false");
		PlayerPrefs.SetString("achievement_26", "false");
		PlayerPrefs.SetString("achievement_27", "false");
		PlayerPrefs.SetString("achievement_28", "false");
		PlayerPrefs.SetString("achievement_29", "false");
		PlayerPrefs.SetString("achievement_30", "false");
		PlayerPrefs.SetString("achievement_31", "false");
		PlayerPrefs.SetString("achievement_32", "false");
		PlayerPrefs.SetString("achievement_33", "false");
		PlayerPrefs.SetString("achievement_34", "false");
		PlayerPrefs.SetString("achievement_35", "false"); //final one
		
		//Achievement progress
		PlayerPrefs.SetInt("total_ship_crashed", 0);
		// This counter is a float while the other two are ints, so it must be read with GetFloat.
		// Reading it with GetInt returns the default.
		PlayerPrefs.SetFloat("total_points_gained", 0);
		PlayerPrefs.SetInt("total_discs_delivered", 0);
		
		//Shop Items
		PlayerPrefs.SetString("red_laser_collide", "false");
		PlayerPrefs.SetString("green_laser_collide", "false");
		PlayerPrefs.SetString("blue_laser_collide", "false");
		PlayerPrefs.SetString("golden_ship", "false");
		PlayerPrefs.SetString("golden_shield", "false");
		PlayerPrefs.SetString("golden_key", "false");
		PlayerPrefs.SetString("ads_unlock", "false");
		PlayerPrefs.SetString("levels_unlock", "false");
		PlayerPrefs.SetString("all_in", "false");
		
		
		//Other settings
		PlayerPrefs.SetString("show_intro", "true");
		PlayerPrefs.SetString("kill_game", "false");
		PlayerPrefs.SetString("bloom", "true");
		PlayerPrefs.SetString("fps_fix", "false");
		PlayerPrefs.SetString("already_rated", "false");
		// Also set by the Awake fallback. On a first run both paths store the same "false".
		PlayerPrefs.SetString("lefty", "false");
		
		PlayerPrefs.Save();
		
		// The confirmation is logged only when Preload.DEBUG is true.
		if(Preload.DEBUG) {
			Debug.Log("New prefs were SET");
		}
		
	}
	
	void GetAllPrefs() {
	}
	
	/// <summary>
	/// It is static, so it can be called without an instance in the scene. It removes every key,
	/// not just the ones seeded here.
	/// </summary>
	public static void DeleteAllPrefs() {
		PlayerPrefs.DeleteAll();
	}
}
