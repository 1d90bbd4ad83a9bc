/*
 * Drives the menu scene through the runner's text commands (load, wait, click, type, key) and
 * checks what those steps leave in PlayerPrefs, static game state, camera masks and UI labels. The
 * helpers find objects by hierarchy path. They try GameObject.Find first and then search
 * Host.Live() by transform path, so objects that Find misses, such as inactive ones, can still be
 * reached. Many tests change prefs, call Restart and reload scene 0 to check what a second start
 * reads back. Menu() always waits one second after loading, so the scene's start-up has had frames
 * to run before any assertion.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The menu (scene 0) played through the runner: settings, screens, levels, achievements,
/// tips, language, menu ship and the shop's unlocks.</summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// Hierarchy prefix of the menu switcher; every menu path in these tests is built from it.
	/// </summary>
	const string M = "3D Menu/Camera/Anchor/MenuSwitcher/";

	/// <summary>
	/// Loads scene 0 and lets one second of frames pass before the caller looks at anything.
	/// </summary>
	static void Menu() { Do("load 0"); Do("wait 1"); }
	/// <summary>
	/// When Find returns null, scans Host.Live() for the object whose transform path matches
	/// exactly; First throws if none does.
	/// </summary>
	static GameObject Obj(string path) { return GameObject.Find(path) ?? Host.Live().First(g => g.transform.Path == path); }
	static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }
	static bool Shown(string path) { return Obj(path).activeInHierarchy; }
	/// <summary>
	/// The menu camera's culling mask, one bit per layer: the main menu is layer 9, so it reads 1
	/// &lt;&lt; 9 = 512.
	/// </summary>
	static int Mask { get { return Obj("3D Menu/Camera").GetComponent<Camera>().cullingMask; } }

	[Fact]
	public void FirstStartWritesDefaultsAndASecondStartKeepsChangedOnes()
	{
		Menu();
		// On a first start the defaults are written; the difficulty value carries its colour code
		// in front of the name.
		Assert.Equal("[FFFF00]EASY", PlayerPrefs.GetString("difficulty_level"));
		Assert.Equal(0.15f, PlayerPrefs.GetFloat("music_volume"));
		Assert.Equal("true", PlayerPrefs.GetString("show_intro"));
		// One pref is changed and another removed before the restart, to check that the second
		// start keeps the changed value and adds back only the missing key.
		PlayerPrefs.SetFloat("sound_volume", 0.3f);
		PlayerPrefs.DeleteKey("lefty");
		Restart();
		Menu();
		Assert.Equal(0.3f, PlayerPrefs.GetFloat("sound_volume"));
		Assert.Equal("false", PlayerPrefs.GetString("lefty"));   // added alone when missing
		// Neither start may log an exception or an error line.
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception") || l.StartsWith("Error"));
	}

	[Fact]
	public void TypedNameIsSavedAndShownAndStartReadsFrameRateAndStoryMode()
	{
		Menu();
		Assert.Equal("ENTER YOUR NAME", Text(M + "MainMenu/NameInput/Label"));
		// Typing into the name field stores the text under tester_id.
		Do("type " + M + "MainMenu/NameInput Ace Pilot");
		Assert.Equal("Ace Pilot", PlayerPrefs.GetString("tester_id"));
		// Power save and story mode are set directly; the next start must read them as 33 frames a
		// second and the story flag in Preload.
		PlayerPrefs.SetString("powerSave_enabled", "true");
		PlayerPrefs.SetString("storymode", "true");
		Restart();
		Menu();
		Assert.Equal("Ace Pilot", Text(M + "MainMenu/NameInput/Label"));
		Assert.Equal(33, Application.targetFrameRate);
		Assert.True(Preload.STORYMODE);
	}

	[Fact]
	public void SignedInNameReplacesOnlyThePromptOrAnEmptyName()
	{
		// An online session with a signed-in user; in this game the first leaderboards click signs
		// in.
		Host.Online = true;
		Host.SignedInUser = "GPlayer";
		Menu();
		Do("type " + M + "MainMenu/NameInput Ace");
		Do("click " + M + "MainMenu/Buttons/btn_leaderboards");   // signs in
		// A name typed by the player survives the reload, because the signed-in name replaces only
		// the prompt or an empty name.
		Menu();
		Assert.Equal("Ace", Text(M + "MainMenu/NameInput/Label"));
		Do("type " + M + "MainMenu/NameInput");                  // mistake: an empty name
		// After an empty name is stored, the next load puts the signed-in name into both the label
		// and tester_id.
		Menu();
		Assert.Equal("GPlayer", Text(M + "MainMenu/NameInput/Label"));
		Assert.Equal("GPlayer", PlayerPrefs.GetString("tester_id"));
	}

	[Fact]
	public void EachScreenSetsCameraAndClickMaskTogether()
	{
		Menu();
		// A button on a screen that is not open reports "not taken", because the click mask covers
		// only the shown screen's layer.
		Assert.Contains("not taken", Do("click " + M + "Options/btn_hard"));
		// Each main-menu button with the layer its screen uses; play and levels share layer 10.
		var screens = new[] { new { button = "btn_options", layer = 11 }, new { button = "btn_play", layer = 10 },
			new { button = "btn_achievements", layer = 12 }, new { button = "btn_shop", layer = 13 }, new { button = "btn_levels", layer = 10 } };
		foreach (var s in screens)
		{
			Do("click " + M + "MainMenu/Buttons/" + s.button);
			// The camera's culling mask and the UICamera event mask each hold that single layer
			// bit, e.g. options gives 1 << 11 = 2048.
			Assert.Equal(1 << s.layer, Mask);
			Assert.Equal(1 << s.layer, (int)Obj("3D Menu/Camera").GetComponent<UICamera>().eventReceiverMask);
			// While another screen is open, the main menu's quit button cannot be clicked.
			Assert.Contains("not taken", Do("click " + M + "MainMenu/Buttons/btn_quit"));
			// menuStates is indexed by layer minus 9, so options (layer 11) is entry 2; that
			// screen's back button returns to the main menu on layer 9.
			Do("click " + M + Obj(M).GetComponent<MenuSwitcher>().menuStates[s.layer - 9].name + "/btn_back");
			Assert.Equal(1 << 9, Mask);
		}
		// Back on the main menu, quit is taken and asks the host to quit.
		Do("click " + M + "MainMenu/Buttons/btn_quit");
		Assert.True(Host.QuitRequested);
	}

	[Fact]
	public void PlayResumesAPausedLevelAndRemovesTheMenu()
	{
		Menu();
		// Starting level 1, moving and pressing Escape pauses the game and brings the menu up over
		// it.
		Do("load 1");
		Do("wait 0.5");
		Do("key UpArrow 0.2");
		Do("key Escape");
		Do("wait 0.5");
		Assert.True(MainMenu.IN_MENU);
		Assert.Equal(Player.STATE.PAUSE, Player.state);
		// Play resumes the paused level rather than loading another one, and it removes the menu.
		Do("click " + M + "MainMenu/Buttons/btn_play");
		Assert.Equal(Player.STATE.IN_GAME, Player.state);
		Assert.False(MainMenu.IN_MENU);
		// The menu, preload and menu-ship objects must all be gone while the player remains.
		Assert.Null(GameObject.Find("3D Menu") ?? GameObject.Find("_PRELOAD") ?? GameObject.Find("MenuShip"));
		Assert.NotNull(GameObject.Find("Player"));
	}

	[Fact]
	public void CreditsToggleAndCloseTheLanguageWindow()
	{
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_language");
		Assert.True(Shown(M + "MainMenu/LanguageWindow"));
		// The credits button closes an open language window and swaps the buttons for the credits;
		// a second click brings the buttons back.
		Do("click " + M + "MainMenu/btn_credits");
		Assert.False(NLocalization.isLocaleOpen);
		Assert.False(Shown(M + "MainMenu/LanguageWindow"));
		Assert.False(Shown(M + "MainMenu/Buttons"));
		Assert.True(Shown(M + "MainMenu/Credits"));
		Do("click " + M + "MainMenu/btn_credits");
		Assert.True(Shown(M + "MainMenu/Buttons"));
		Assert.False(Shown(M + "MainMenu/Credits"));
	}

	[Fact]
	public void LeaderboardsCrownAndGiftizFollowTheSignIn()
	{
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_leaderboards");   // offline: nothing
		Do("click " + M + "MainMenu/Buttons/btn_crown");          // signed out: nothing
		// Offline and signed out, neither click reaches the social service or stores a name.
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Social:"));
		Assert.False(PlayerPrefs.HasKey("tester_id"));
		Host.Online = true;
		Host.SignedInUser = "GPlayer";
		// Online, the first click signs in and the second shows the leaderboard.
		Assert.Contains("signed in as GPlayer", Do("click " + M + "MainMenu/Buttons/btn_leaderboards"));
		Assert.Contains("leaderboard shown", Do("click " + M + "MainMenu/Buttons/btn_leaderboards"));
		// Once signed in, the crown button fills the name label with the signed-in name.
		Do("click " + M + "MainMenu/Buttons/btn_crown");
		Assert.Equal("GPlayer", Text(M + "MainMenu/NameInput/Label"));
		Assert.Contains("Giftiz: button clicked", Do("click " + M + "MainMenu/Buttons/btn_giftiz"));
	}

	[Fact]
	public void DifficultyIsStoredDimsTheOthersAndIsShownAtTheNextStart()
	{
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_options");
		Do("click " + M + "Options/btn_hard");
		Assert.Equal("[FF0000]HARD", PlayerPrefs.GetString("difficulty_level"));
		Restart();
		Menu();
		// At the next start the chosen button is at full alpha and the other two are dimmed to
		// 0.3, on both labels and backgrounds.
		Assert.Equal(1f, Obj(M + "Options/btn_hard/Label").GetComponent<UILabel>().alpha);
		Assert.Equal(0.3f, Obj(M + "Options/btn_easy/Background").GetComponent<UISprite>().alpha);
		Assert.Equal(0.3f, Obj(M + "Options/btn_normal/Label").GetComponent<UILabel>().alpha);
	}

	/// <summary>
	/// Each row gives the options button, the difficulty it sets and what a level then applies:
	/// ship speed, drag, gravity, mass, air-propeller speed and magnet speed.
	/// </summary>
	[Theory]
	[InlineData("btn_easy", LevelLogic.DIFFICULTY.EASY, -0.12f, 1f, false, 0.005f, 0.04f, 0.04f)]
	[InlineData("btn_normal", LevelLogic.DIFFICULTY.NORMAL, -0.12f, 0.5f, true, 0.005f, 0.08f, 0.06f)]
	[InlineData("btn_hard", LevelLogic.DIFFICULTY.HARD, -0.06f, 0.25f, true, 0.0125f, 0.1f, 0.08f)]
	public void ALevelAppliesTheChosenDifficulty(string button, LevelLogic.DIFFICULTY level, float speed, float drag, bool gravity, float mass, float air, float magnet)
	{
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_options");
		Do("click " + M + "Options/" + button);
		// The level reads the stored difficulty as it loads, so 0.1 s is enough to check the
		// applied values.
		Do("load 1");
		Do("wait 0.1");
		Assert.Equal(level, LevelLogic.difficulty);
		Assert.Equal(new object[] { speed, drag, gravity, mass, air, magnet },
			new object[] { Player.shipSpeed, Player.playerRigidbody.drag, Player.playerRigidbody.useGravity, Player.playerRigidbody.mass, AirPropeller.airSpeed, Magnetto.magnetSpeed });
		PlayerPrefs.SetString("difficulty_level", "HARD");   // no colour code: the last one stays
		LevelLogic.Difficulty();
		Assert.Equal(level, LevelLogic.difficulty);
	}

	[Fact]
	public void CheckBoxesStoreTheirPrefsAndPowerSaveSetsTheFrameRate()
	{
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_options");
		// Turning power save on writes bloom as false, unchecks the bloom box, clears the effects
		// flag and sets 33 frames a second.
		Do("click " + M + "Options/chk_power_save");
		Assert.Equal(new[] { "true", "false" }, new[] { PlayerPrefs.GetString("powerSave_enabled"), PlayerPrefs.GetString("bloom") });
		Assert.Equal(33, Application.targetFrameRate);
		Assert.False(Shown(M + "Options/chk_bloom/Checkmark"));
		Assert.False(VisualEffects.EFFECTS_BLOOM);
		// Turning bloom on clears power save and returns to 60 frames a second, so each of the two
		// boxes switches the other off.
		Do("click " + M + "Options/chk_bloom");
		Assert.Equal(new[] { "false", "true" }, new[] { PlayerPrefs.GetString("powerSave_enabled"), PlayerPrefs.GetString("bloom") });
		Assert.Equal(60, Application.targetFrameRate);
		Assert.False(Shown(M + "Options/chk_power_save/Checkmark"));
		Assert.False(Shown(M + "Options/chk_lefty/Checkmark"));
		// The lefty box sets left-handed controls, and after a restart both that box and bloom
		// still show as checked.
		Do("click " + M + "Options/chk_lefty");
		Assert.False(ControlsForLefties.isRightHanded);
		Restart();
		Menu();
		Assert.True(Shown(M + "Options/chk_lefty/Checkmark"));
		Assert.True(Shown(M + "Options/chk_bloom/Checkmark"));
	}

	[Fact]
	public void LockedLevelsDoNotStartAndTheFirstStartGoesThroughTheIntro()
	{
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_play");
		// Level 2 is locked on a first start, so its click is not taken and scene 0 stays loaded.
		Assert.Contains("not taken", Do("click " + M + "Levels/2"));
		Assert.Equal(0, Application.loadedLevel);
		// The first level start goes through the intro scene (22). It keeps the chosen level in
		// tempLevel and stores show_intro as false.
		Do("click " + M + "Levels/1");
		Assert.Equal(22, Application.loadedLevel);
		Assert.Equal(1, IntroAnimation.tempLevel);
		Assert.Equal("false", PlayerPrefs.GetString("show_intro"));
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));   // _PRELOAD took TurnOffMusic
		// Points in level 2 unlock it, and with the intro already seen its click loads scene 2
		// directly.
		PlayerPrefs.SetFloat("total_points_in_lvl_2", 10f);
		Restart();
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_play");
		Do("click " + M + "Levels/2");
		Assert.Equal(2, Application.loadedLevel);
	}

	/// <summary>
	/// Rows of level, pref to set and whether the level is open: level 1 always is; level 5 opens
	/// with its own points but not with level 4's; level 21 opens with either unlock pref.
	/// </summary>
	[Theory]
	[InlineData(1, "", true)]
	[InlineData(5, "", false)]
	[InlineData(5, "total_points_in_lvl_5", true)]
	[InlineData(5, "total_points_in_lvl_4", false)]
	[InlineData(21, "levels_unlock", true)]
	[InlineData(21, "all_in", true)]
	public void ALevelIsOpenAsLevelOneWithPointsOrWhenAllAreUnlocked(int level, string pref, bool open)
	{
		Menu();
		// Points prefs are floats and unlock prefs are strings; an empty pref name sets nothing.
		if (pref.StartsWith("total")) PlayerPrefs.SetFloat(pref, 10f);
		else if (pref != "") PlayerPrefs.SetString(pref, "true");
		// The wait gives the level buttons frames to pick up the prefs set after loading.
		Do("wait 0.1");
		// An open level has its collider enabled and its locked mark hidden; a locked level is the
		// reverse.
		Assert.Equal(open, Obj(M + "Levels/" + level).GetComponent<Collider>().enabled);
		Assert.Equal(!open, Shown(M + "Levels/" + level + "/locked"));
	}

	[Fact]
	public void AchievementsShowNamesProgressAndBadges()
	{
		Menu();
		// The counters are written before a restart, so the achievements screen builds its texts
		// from them on the next start.
		PlayerPrefs.SetString("achievement_1", "true");
		PlayerPrefs.SetInt("total_ship_crashed", 15);
		PlayerPrefs.SetFloat("total_points_gained", 2600000f);
		PlayerPrefs.SetInt("total_discs_delivered", 120);
		PlayerPrefs.SetInt("total_time_spend", 75);
		Restart();
		Menu();
		Assert.True(Shown(M + "Achievements/1/get"));
		Assert.False(Shown(M + "Achievements/1/locked"));
		Assert.False(Shown(M + "Achievements/2/get"));
		Assert.Equal("Nice Start", Text(M + "Achievements/1/name"));
		// Progress is capped at the goal, so 15 crashes read 10/10 for the ten-crash goal and
		// 15/100 for the hundred-crash one.
		Assert.Equal("Crash 10 times in total (10/10) (1000xp)", Text(M + "Achievements/19/description"));
		Assert.Equal("Crash 100 times in total (15/100) (2500xp)", Text(M + "Achievements/31/description"));
		// Points are shown in millions, with 2,600,000 points shown as 3.
		Assert.Equal("Get 10 million points in total (3/10M)\n(2000xp)", Text(M + "Achievements/20/description"));
		Assert.Equal("Deliver 100 data discs\n(100/100) (2000xp)", Text(M + "Achievements/33/description"));
		// 75 minutes fill the 60-minute goal, and the full time played is added on a line of its
		// own.
		Assert.Equal("Play for 60 minutes\n(60/60min) (1500xp)\nTime played: 75 min", Text(M + "Achievements/18/description"));
	}

	[Fact]
	public void TipsShowALocalizedTipWithItsOwnNumberAndChange()
	{
		Menu();
		var seen = new System.Collections.Generic.HashSet<string>();
		// Six reads, 7 seconds apart. The number between "Tip #" and the colon must pick the
		// localized Tips.Tip text that follows ": ".
		for (int i = 0; i < 6; i++)
		{
			string tip = Text(M + "Levels/tips_label");
			string number = tip.Substring("Tip #".Length, tip.IndexOf(':') - "Tip #".Length);
			Assert.Equal(SmartLocalization.LanguageManager.Instance.GetTextValue("Tips.Tip" + number), tip.Substring(tip.IndexOf(": ") + 2));
			seen.Add(tip);
			Do("wait 7");
		}
		// Over those six reads, at least two different tips must appear.
		Assert.True(seen.Count > 1);
	}

	[Fact]
	public void EveryTipFromOneTo29CanBePicked()
	{
		Menu();
		NTips tips = Obj(M + "Levels/tips_label").GetComponent<NTips>();
		// GetTip is private, so it is called by reflection 2000 times; the numbers parsed from
		// "Tip #n:" must be exactly 1 to 29.
		var getTip = typeof(NTips).GetMethod("GetTip", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
		var numbers = Enumerable.Range(0, 2000).Select(i => (string)getTip.Invoke(tips, null)).Select(t => int.Parse(t.Substring(5, t.IndexOf(':') - 5))).Distinct();
		Assert.Equal(Enumerable.Range(1, 29), numbers.OrderBy(n => n));
	}

	[Fact]
	public void LanguageWindowSwitchesLabelsAndTheChoiceIsKept()
	{
		Menu();
		Assert.Contains("nothing active", Do("click " + M + "MainMenu/LanguageWindow/lang_de"));   // window closed
		Do("click " + M + "MainMenu/Buttons/btn_language");
		// Choosing Russian relabels the name prompt, achievements and tips at once and stores the
		// locale under locale_lang.
		Do("click " + M + "MainMenu/LanguageWindow/lang_ru");
		Assert.Equal("ВВЕДИТЕ ВАШЕ ИМЯ", Text(M + "MainMenu/NameInput/Label"));
		Assert.Equal("Хорошее начало", Text(M + "Achievements/1/name"));
		Assert.StartsWith("Разбейтесь 10", Text(M + "Achievements/19/description"));
		Assert.StartsWith("Совет", Text(M + "Levels/tips_label"));
		Assert.Equal("ru", PlayerPrefs.GetString("locale_lang"));
		Do("click " + M + "MainMenu/LanguageWindow/lang_en-PH");
		Assert.Equal("Maglaro", Text(M + "MainMenu/Buttons/btn_play/Label"));   // Filipino, not English
		// Russian is the last choice, and it must survive a restart and stay loaded in a level.
		Do("click " + M + "MainMenu/LanguageWindow/lang_ru");
		Restart();
		Menu();
		Assert.Equal("ru", SmartLocalization.LanguageManager.Instance.LoadedLanguage);
		Do("load 1");
		Do("wait 0.1");
		Assert.Equal("ru", SmartLocalization.LanguageManager.Instance.LoadedLanguage);
	}

	[Theory]
	[InlineData(SystemLanguage.German, "de")]
	[InlineData(SystemLanguage.Unknown, "en")]
	public void WithoutAChoiceTheSystemLanguageIsUsedIfTheGameHasIt(SystemLanguage system, string expected)
	{
		// With no locale pref, the system language decides: German has its own texts, while an
		// unknown language falls back to English.
		Application.systemLanguage = system;
		Menu();
		Assert.Equal(expected, NLocalization.LOCALE_LANG);
		Assert.Equal(expected, SmartLocalization.LanguageManager.Instance.LoadedLanguage);
	}

	[Fact]
	public void MenuShipTurnsGoldenOnceUnlocked()
	{
		Menu();
		Assert.True(Shown("MenuShip/silver_ship"));
		Assert.False(Shown("MenuShip/golden_ship"));
		// The unlock is stored, so after a restart the menu ship shows the golden model instead of
		// the silver one.
		InGameShop.UnlockNewAbility("golden_ship");
		Restart();
		Menu();
		Assert.False(Shown("MenuShip/silver_ship"));
		Assert.True(Shown("MenuShip/golden_ship"));
	}

	[Fact]
	public void ShopUnlocksSetPrefsAndStateAndAllInGrantsAll()
	{
		Menu();
		InGameShop shop = Obj(M + "Shop").GetComponent<InGameShop>();
		// On a fresh start, all four shop flags are false.
		Assert.False(InGameShop.GOLDEN_KEY || InGameShop.GOLDEN_SHIP || InGameShop.GOLDEN_SHIELD || InGameShop.UNLOCK_ADS);
		shop.LetsUnlockGoldenKey();
		InGameShop.UnlockNewAbility("no_ads");
		InGameShop.UnlockNewAbility("bogus");   // unknown feature: nothing
		Assert.Equal(new[] { true, false, false, true }, new[] { InGameShop.GOLDEN_KEY, InGameShop.GOLDEN_SHIP, InGameShop.GOLDEN_SHIELD, InGameShop.UNLOCK_ADS });
		Assert.Equal("true", PlayerPrefs.GetString("golden_key"));
		// Unlocking all levels opens level 21 after a short wait.
		shop.LetsUnlockAllLevels();
		Do("wait 0.1");
		Assert.True(Obj(M + "Levels/21").GetComponent<Collider>().enabled);
		// The shop's Checker reads all_in and then grants the golden ship and shield as well.
		PlayerPrefs.SetString("all_in", "true");
		Obj(M + "Shop").SendMessage("Checker");
		Assert.True(InGameShop.GOLDEN_SHIP && InGameShop.GOLDEN_SHIELD);
	}
}
