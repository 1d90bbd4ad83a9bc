/*
 * Checks what follows delivery and crashes: the level end with its points and best score, discs
 * lost or kept on a crash, and the saved totals and flags that unlock achievements. Each test
 * loads a chamber through ChamberTest, presets saved totals or statics when a threshold is under
 * test, then drives the ship and reads PlayerPrefs, Host.Log and HUD labels. Several tests freeze
 * the clock with stopTime and set timeSinceStart so the points come out exact.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Discs, the level end with its points, the in-game achievements and the sound.</summary>
public class LevelEndTests : ChamberTest
{
	/// <summary>
	/// Goes through Obj, so an unknown path fails the test.
	/// </summary>
	static UILabel Label(string path) { return Obj(path).GetComponent<UILabel>(); }

	[Fact]
	public void DeliveringEveryDiscEndsTheLevelWithPointsAndUnlocksTheNext()
	{
		Load(3);
		Do("touch StartPlatform");   // an empty hold delivers nothing
		Assert.False(Player.newDiscGET);
		FetchDisc();
		Assert.Equal(1, LevelLogic.containersCollected);
		Assert.False(Obj(Gui + "Panel RESULT").activeSelf);
		// The second delivery completes level 3; a second later the result is up and the clock
		// stopped.
		FetchDisc();
		Do("wait 1");
		Assert.True(InGameGUI.SHOW_RESULT);
		Assert.True(LevelLogic.stopTime);
		float points = PlayerPrefs.GetFloat("total_points_in_lvl_3");
		// An unfrozen quick run scores above 190000, the Easy score at 10 seconds.
		Assert.True(points > 190000f);
		Assert.Equal(points.ToString(), Label(Gui + "Panel RESULT/lbl_points").text);
		// 10 points saved for level 4 is expected as the mark of the next level unlocked.
		Assert.Equal(10f, PlayerPrefs.GetFloat("total_points_in_lvl_4"));
		Do("click " + Gui + "Panel RESULT/btn_next");
		Assert.Equal(4, Application.loadedLevel);
		Assert.False(InGameGUI.SHOW_RESULT);
	}

	[Fact]
	public void RestartReloadsTheLevelAndCountsTheRestart()
	{
		Host.Online = true;
		Do("load 0");
		Load(9);
		Do("click " + Gui + "btn_restart");
		Do("wait 0.1");
		Assert.Contains(Host.Log, l => l.StartsWith("Analytics: Level_Restart level=9"));
		Assert.Contains(Host.Log, l => l.StartsWith("Parse event Restarted"));
		// The load line appears twice: the first load and the reload.
		Assert.Equal(2, Host.Log.Count(l => l == "Loaded scene 9 Level9"));
		Assert.Equal("true", PlayerPrefs.GetString("achievement_17"));
		Assert.False(InGameGUI.restartPressed);
	}

	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 2)]
	public void DiscHoldTakesOneOrTwoWithTheGoldenShip(bool goldenShip, int loaded)
	{
		InGameShop.GOLDEN_SHIP = goldenShip;
		Load(3);
		Do("key UpArrow 0.3");
		Do("touch Platform 1");
		// 2.5 s, longer than FetchDisc's 1.1, lets the golden ship take a second disc; Disc R is
		// taken first, then Disc L.
		Do("wait 2.5");
		Assert.Equal(loaded, LevelLogic.containersGot);
		Assert.False(Obj("Disc R").activeSelf);
		Assert.Equal(!goldenShip, Obj("Disc L").activeSelf);
		Do("touch StartPlatform");
		Do("wait 0.1");
		Assert.Equal(loaded, LevelLogic.containersCollected);
		Assert.Equal(loaded, PlayerPrefs.GetInt("total_discs_delivered"));
	}

	[Fact]
	public void CrashLosesTheHeldDiscButNotDeliveredOnesAndTotalsOutliveARestart()
	{
		Load(3);
		FetchDisc();
		Do("key UpArrow 0.3");
		Do("touch Platform 1");
		Do("wait 1.1");
		// The crash comes while holding the second disc: the delivered one stays counted and Disc
		// L is put back.
		Do("touch Wall");
		Assert.Equal(1, LevelLogic.containersCollected);
		Assert.True(Obj("Disc L").activeSelf);
		Assert.False(Obj("Disc R").activeSelf);
		// The data folder survives Restart, so the totals carry on: two crashes and one disc.
		Restart();
		Load(3);
		Do("touch Wall");
		Assert.Equal(2, PlayerPrefs.GetInt("total_ship_crashed"));
		Assert.Equal(1, PlayerPrefs.GetInt("total_discs_delivered"));
	}

	/// <summary>
	/// Easy falls by 1000 points per second: 190000 at 10 s, 100000 at 100 s; Hard at 10 s gives
	/// 285000, 1.5 times Easy; Normal at 250 s gives 0. The saved best is the larger of the preset
	/// best and the run, and the best label shows it.
	/// </summary>
	[Theory]
	[InlineData(Easy, 10f, 190000f, 0f, 190000f)]
	[InlineData(Hard, 10f, 285000f, 0f, 285000f)]
	[InlineData(Normal, 250f, 0f, 5000f, 5000f)]
	[InlineData(Easy, 100f, 100000f, 150000f, 150000f)]   // a lower result keeps the best score
	public void PointsFallWithTimeGrowWithDifficultyAndTheBestIsKept(string difficulty, float seconds, float points, float best, float kept)
	{
		PlayerPrefs.SetFloat("total_points_in_lvl_2", best);
		Load(2, difficulty);
		// The clock is frozen first, so the set time holds through the fetches.
		LevelLogic.stopTime = true;
		LevelLogic.timeSinceStart = seconds;
		FetchDisc();
		FetchDisc();
		Do("wait 1");
		Assert.Equal(points, Obj(Gui).GetComponent<InGameGUI>().totalPoints);
		Assert.Equal(kept, PlayerPrefs.GetFloat("total_points_in_lvl_2"));
		Assert.Equal(kept.ToString(), Label(Gui + "Panel RESULT/lbl_best").text);
	}

	[Fact]
	public void FirstCrashPopsUpItsLocalizedNameSavesAndReportsWhenSignedIn()
	{
		// A signed-in, authenticated user, so the unlock is also reported to Social.
		Host.SignedInUser = "Ann";
		Social.localUser.Authenticate(null);
		Load(3);
		Do("touch Wall");
		Do("wait 0.1");
		Assert.Equal("Nice Start", Label(Gui + "Achievements/_lbl_achieve").text);
		// The popup is expected at scale 60,60,1 with its tween running and the hint panel hidden.
		Assert.Equal(new Vector3(60, 60, 1), Obj(Gui + "Achievements/_lbl_achieve").transform.localScale);
		Assert.True(Obj(Gui + "Achievements").GetComponent<iTweenEvent>().running);
		Assert.False(Obj(Gui + "Panel INFO").activeSelf);
		Assert.Equal("true", PlayerPrefs.GetString("achievement_1"));
		Assert.Contains(Host.Log, l => l.StartsWith("Social: progress " + NGooglePlayServices.ACHIEVE_ID[0]));
	}

	/// <summary>
	/// One crash adds 1 to the preset total: 9, 99 and 999 reach 10, 100 and 1000, while 8 reaches
	/// only 9.
	/// </summary>
	[Theory]
	[InlineData("total_ship_crashed", 8, "achievement_19", false)]
	[InlineData("total_ship_crashed", 9, "achievement_19", true)]
	[InlineData("total_ship_crashed", 99, "achievement_31", true)]
	[InlineData("total_ship_crashed", 999, "achievement_8", true)]
	public void CrashTotalsUnlockAtTheirThresholds(string total, int before, string achievement, bool unlocked)
	{
		PlayerPrefs.SetInt(total, before);
		LevelLogic.unlockedAchieves[9] = true;   // 1000 discs delivered already: crashes still count
		Load(3);
		Do("touch Wall");
		Do("wait 0.1");
		Assert.Equal(before + 1, PlayerPrefs.GetInt(total));
		Assert.Equal(unlocked, PlayerPrefsBase.GetBool(achievement));
	}

	[Fact]
	public void TenAchievementsCountWhenTwoUnlockInOneFrame()
	{
		for (int i = 4; i <= 12; i++) LevelLogic.unlockedAchieves[i] = true;   // nine unlocked
		Load(2);
		FetchDisc();
		FetchDisc();   // the level ends fast: "Perfectionist" and "Crash'n'dash!" at once, eleven
		Do("wait 1");
		Assert.True(PlayerPrefsBase.GetBool("achievement_29"));
	}

	/// <summary>
	/// Two discs delivered: 8 before makes the tenth, 7 before only nine; on level 5, 10 s gives
	/// 190000 and 10.01 s falls just short.
	/// </summary>
	[Theory]
	[InlineData(8, 9.99f, "achievement_21", true)]    // the tenth disc
	[InlineData(7, 9.99f, "achievement_21", false)]
	[InlineData(0, 10f, "achievement_6", true)]         // 190000 points on level 5
	[InlineData(0, 10.01f, "achievement_6", false)]
	[InlineData(0, 10f, "achievement_16", false)]       // 200000 not reached
	public void DiscAndPointThresholdsAtTheirEdges(int discsBefore, float seconds, string achievement, bool unlocked)
	{
		PlayerPrefs.SetInt("total_discs_delivered", discsBefore);
		Load(5);
		LevelLogic.stopTime = true;
		LevelLogic.timeSinceStart = seconds;
		FetchDisc();
		FetchDisc();
		Do("wait 1");
		Assert.Equal(unlocked, PlayerPrefsBase.GetBool(achievement));
	}

	[Fact]
	public void MedalsFromSavedLevelPointsUnlockTheirAchievementsAndGoldenRewards()
	{
		// Level 1 at exactly 100000 and all others at 160000: every level has gold and twenty pass
		// 100000, but level 1 is no platinum.
		for (int i = 1; i <= 21; i++) PlayerPrefs.SetFloat("total_points_in_lvl_" + i, i == 1 ? 100000f : 160000f);
		Load(2);
		FetchDisc();
		FetchDisc();
		Do("wait 1");
		Assert.True(PlayerPrefsBase.GetBool("achievement_24"));    // gold (100000 and up) in every level
		Assert.True(PlayerPrefsBase.GetBool("golden_key"));
		Assert.True(PlayerPrefsBase.GetBool("achievement_23"));    // 20 levels above 100000
		Assert.True(PlayerPrefsBase.GetBool("achievement_35"));    // 20 platinum
		Assert.False(PlayerPrefsBase.GetBool("achievement_36"));   // level 1 is no platinum
	}

	[Fact]
	public void SoundsPlayOnceAtTheVolumeZeroDropsThemAndPauseMutes()
	{
		PlayerPrefs.SetFloat("music_volume", 0.3f);
		Load(3, Easy, 0.5f);
		// The second source plays music, one clip, once.
		AudioSource music = Obj("LevelLogic").GetComponents<AudioSource>()[1];
		Assert.Single(music.played);
		Assert.StartsWith("music_", music.played[0]);
		Do("touch RedKey");
		Do("wait 0.1");
		Assert.Equal(new[] { "sound_4 at 0.25" }, Sounds);   // the one-shot scale times the source volume
		Do("key UpArrow 0.2");
		// The engine sound is recorded at the 0.5 volume on the third source.
		Assert.Contains("sound_3 at 0.5", Obj("LevelLogic").GetComponents<AudioSource>()[2].played);
		Assert.Equal(0.1f, Obj("LevelLogic/Ambience").GetComponent<AudioSource>().volume, 3);
		Player.state = Player.STATE.PAUSE;
		Do("wait 0.1");
		// Pause takes the ambience from 0.1 down to 0.
		Assert.Equal(0f, Obj("LevelLogic/Ambience").GetComponent<AudioSource>().volume);

		Load(3, Easy, 0);
		Do("touch Wall");
		Do("wait 0.1");
		Assert.Empty(Sounds);
		// Every flag in soundManager is expected false at volume 0.
		Assert.False(SoundEngine.soundManager.Any(s => s));
	}
}
