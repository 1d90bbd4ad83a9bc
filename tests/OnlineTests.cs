/*
 * Checks the game's online features through the runner: the news panel and server config,
 * Everyplay recording, batch and Parse promo codes, the promo list parser, ads, and the Parse and
 * analytics events. Host_ writes files under the test's data folder and points Host.FileHostBase
 * at it, so the game's downloads come from those files. Host.Online, Host.SignedInUser and the
 * batch settings switch the other services on and off. Most tests restart and reload the menu
 * between steps, to see which values PlayerPrefs or static fields kept.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Parse;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>The online parts through the runner's scenes: news, Everyplay, promo codes (Batch and
/// Parse), the promo list parser, ads and analytics, online and offline.</summary>
public class OnlineTests : GameTest
{
	const string M = "3D Menu/Camera/Anchor/MenuSwitcher/";
	const string Shop = M + "Shop/";

	static void Menu() { Do("load 0"); Do("wait 1"); }
	static GameObject Obj(string path) { return GameObject.Find(path) ?? Host.Live().First(g => g.transform.Path == path); }
	static string Text(string path) { return Obj(path).GetComponent<UILabel>().text; }
	static bool Shown(string path) { return Obj(path).activeInHierarchy; }
	/// <summary>
	/// Localized text for a key in the currently loaded language, used to compare message labels.
	/// </summary>
	static string Loc(string key) { return SmartLocalization.LanguageManager.Instance.GetTextValue(key); }

	// A file host of the test's own: pairs of path and text.
	void Host_(params string[] files)
	{
		// Arguments come in pairs of relative path then file content, all written under a host
		// folder in the data directory.
		string root = Path.Combine(dataDir, "host");
		for (int i = 0; i < files.Length; i += 2)
		{
			// Subfolders such as cfg/test_cfg are created before each file is written.
			Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(root, files[i])));
			File.WriteAllText(Path.Combine(root, files[i]), files[i + 1]);
		}
		// The folder's file URI becomes the host base; Host_() with no arguments only sets the
		// base again.
		Host.FileHostBase = new Uri(root).AbsoluteUri;
	}

	// The news file's path on the file host, as the code asks for it.
	static readonly string News = new RallaDorSaysContent().contentUrl.After("https://files.example/");

	[Fact]
	public void NewsFromTheFileHostWithItsDotLinkAndContactOfflinePremadeOnly()
	{
		Host.Online = true;
		// id.gb names news 6, and the news file gives the link, the button flag and the content as
		// key=value lines.
		Host_("cfg/id.gb", "6\n", News, "btnLink=http://news.example/a\nshowBtn=true\ncontent=Six chambers more\n");
		Menu();
		// An unseen news id shows the news mark on the button.
		Assert.True(Shown(M + "MainMenu/btn_rallador/news"));
		Do("click " + M + "MainMenu/btn_rallador");
		Do("click " + M + "MainMenu/News/Content/btn_link");      // at once: the panel has started
		Assert.Contains("OpenURL http://news.example/a", Log);
		Do("wait 0.1");
		// The content keeps the trailing newline it had in the file.
		Assert.Equal("Six chambers more\n", Text(M + "MainMenu/News/Content/lbl_content"));
		Assert.Equal("Hey there Prophet,", Text(M + "MainMenu/News/Content/lbl_greeting"));
		Assert.False(Shown(M + "MainMenu/btn_rallador/news"));
		// Opening the panel stores the id as seen, which clears the mark.
		Assert.Equal(6, PlayerPrefs.GetInt("last_news_id"));
		Do("click " + M + "MainMenu/btn_rallador");                 // closes the panel
		Assert.False(Shown(M + "MainMenu/News/Content"));

		Restart();
		Host_();
		Menu();
		Assert.False(Shown(M + "MainMenu/btn_rallador/news"));      // already seen

		Restart();
		// Offline, the panel shows the premade no-news text, and its contact button opens the
		// contact page.
		Host.Online = false;
		Menu();
		Do("click " + M + "MainMenu/btn_rallador");
		Do("wait 0.1");
		Assert.StartsWith("There are currently no news", Text(M + "MainMenu/News/Content/lbl_content"));
		Do("click " + M + "MainMenu/News/Content/btn_contact");
		Assert.Contains("OpenURL http://game-site.example/contact.html", Log);
		Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));
	}

	// The panel's text for a news id and a server config, after a fresh start online.
	string NewsText(string id, string version, string content = null)
	{
		// Each call restarts and goes online with the given id and config; the news file is
		// written only when content is passed.
		Restart();
		Host.Online = true;
		Host_("cfg/id.gb", id, "cfg/config.gb", "version=" + version + "\nmaintenance=true\neveryplay_btn=false\n");
		if (content != null) Host_(News, content);
		Menu();
		// Some ids open the panel by themselves (id 4 does); for the others the button opens it.
		if (!Shown(M + "MainMenu/News/Content")) Do("click " + M + "MainMenu/btn_rallador");
		return Text(M + "MainMenu/News/Content/lbl_content");
	}

	[Fact]
	public void NewsIdsAboveThePremadeCountId2MaintenanceAndVersionTexts()
	{
		Assert.StartsWith("Getting news. Please wait", NewsText("8", "1.0"));   // no news file yet
		Assert.Equal("Late news\n", NewsText("9", "1.0", "btnLink=x\nshowBtn=true\ncontent=Late news\n"));
		Assert.Equal("Late news\n", NewsText("9", "1.0", "content=Late news\n"));   // no link or button keys
		// Without showBtn, the link button stays hidden.
		Assert.False(Shown(M + "MainMenu/News/Content/btn_link"));

		// Id 2: the link and button come from the file, the text is the premade one.
		Assert.StartsWith("Today we will be giving away", NewsText("2", "1.0", "btnLink=http://x.example\nshowBtn=false\ncontent=unused\n"));
		// CONTENT_LINK holds the file's link, yet showBtn=false hides the link button while the
		// contact button shows.
		Assert.Equal("http://x.example", RallaDorSays.CONTENT_LINK);
		Assert.True(Shown(M + "MainMenu/News/Content/btn_contact"));
		Assert.False(Shown(M + "MainMenu/News/Content/btn_link"));

		// Id 4 opens itself and is marked seen; the config's maintenance flag is read.
		Assert.Contains("undergoing maintenance", NewsText("4", "1.0"));
		Assert.Equal(4, PlayerPrefs.GetInt("last_news_id"));
		Assert.True(ServerConfig.MAINTENANCE);

		// Id 5 compares the config's version with Application.version: a newer one asks for an
		// update and names the version in yellow, while an equal one reads up to date.
		Assert.Contains("update the game to the [FFFF00]2.0[-] version", NewsText("5", "2.0"));
		Assert.Contains("up to date", NewsText("5", Application.version));

		// The test config is read from its own folder.
		Restart();
		Host.Online = true;
		// The flag is set before the menu loads, so the test folder is used from the first
		// request.
		ServerConfig.useTestConfig = true;
		// Its last line has no closing newline.
		Host_("cfg/test_cfg/test_id.gb", "3", "cfg/test_cfg/test_config.gb", "version=7.7\nmaintenance=false\neveryplay_btn=true");
		Menu();
		// Both files are still parsed: the id reads 3, and version and Everyplay flag are taken
		// from the unterminated lines.
		Assert.Equal(3, RallaDorSays.NEWS_ID);
		Assert.Equal("7.7", ServerConfig.NEWEST_VERSION);
		Assert.True(ServerConfig.SHOW_EVERYPLAY_BTN);
	}

	[Fact]
	public void ServerConfigIsKeptAcrossScenesAndCountsMinutes()
	{
		Menu();
		// Going to a level and back must not duplicate the objects kept across scenes.
		Do("load 1");
		Menu();
		Assert.Single(UnityEngine.Object.FindObjectsOfType<ServerConfig>());
		Assert.Single(UnityEngine.Object.FindObjectsOfType<NLocExtention>());
		// One minute of play adds one to total_time_spend, and the next start loads that into
		// TOTAL_TIME_SPEND.
		Do("wait 60");
		Assert.Equal(1, PlayerPrefs.GetInt("total_time_spend"));
		Restart();
		Menu();
		Assert.Equal(1, ServerConfig.TOTAL_TIME_SPEND);
	}

	[Fact]
	public void EveryplayWindowButtonRecordingAndStopsAtCrashAndLevelEnd()
	{
		Menu();
		// Offline with no config, the Everyplay button stays hidden.
		Assert.False(Shown(M + "MainMenu/btn_everyplay"));
		Do("click " + M + "MainMenu/Buttons/btn_options");
		// The replays box opens the Everyplay window and initialises Everyplay.
		Do("click " + M + "Options/chk_replays");
		Assert.True(Shown(M + "Options/EveryplayWindow"));
		Assert.Contains("Everyplay: initialized", Log);
		Do("wait 0.1");
		// Stop-on-crash is what later makes hitting the wall end the recording.
		Do("click " + M + "Options/EveryplayWindow/chk_stop_on_crash");
		Assert.True(NEveryPlay.STOP_ON_CRASH);
		Do("click " + M + "Options/EveryplayWindow/btn_close");
		Assert.False(Shown(M + "Options/EveryplayWindow"));
		Do("click " + M + "Options/btn_back");
		Do("click " + M + "MainMenu/btn_everyplay");
		Assert.Contains("Everyplay: shown", Log);

		// With replays on, a level records from its start. A crash stops it with 0 points in the
		// metadata and shows the Everyplay panel.
		Do("load 1");
		Do("wait 1");
		Assert.True(Everyplay.IsRecording());
		Do("touch Wall");
		Assert.False(Everyplay.IsRecording());
		Assert.Equal(0, Everyplay.metadata["points"]);
		Assert.True(Shown("_GUI (3D)/Camera/Anchor/Panel GUI/Panel EVERYPLAY"));
		Do("load 2");
		Do("wait 1");
		// Ending level 2 also stops recording and stores the level number and its points.
		InGameGUI.gotoNextLevel = true;
		Do("wait 0.1");
		Assert.False(Everyplay.IsRecording());
		Assert.Equal(2, Everyplay.metadata["level"]);
		Assert.NotEqual("0", Everyplay.metadata["points"]);
	}

	[Fact]
	public void ServerSettingShowsTheButtonOnlineWithoutRecording()
	{
		Host.Online = true;
		// The server flag shows the button without the replays box, and with recording off;
		// offline the button stays hidden even after two loads.
		Host_("cfg/id.gb", "0", "cfg/config.gb", "version=1.0\nmaintenance=false\neveryplay_btn=true\n");
		Menu();
		Menu();                                                       // the config has arrived
		Assert.True(Shown(M + "MainMenu/btn_everyplay"));
		Restart();
		Host.Online = false;
		Menu();
		Menu();
		Assert.False(Shown(M + "MainMenu/btn_everyplay"));
	}

	[Fact]
	public void BatchCodeUnlocksAndEachStateHasItsMessage()
	{
		Host.Online = true;
		// The codes file has one line per code: the code, "=", then its comma-separated features.
		Host.BatchCodesFile = Path.Combine(dataDir, "codes.txt");
		File.WriteAllText(Host.BatchCodesFile, "GOLD1=golden_ship,golden_key\n");
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_shop");
		// Empty, unknown and valid codes each put their own localized message into lbl_batch.
		foreach (var c in new[] { new { code = "", key = "RedeemWindow.EMPTY" }, new { code = "NOPE", key = "RedeemWindow.FAIL" }, new { code = "GOLD1", key = "RedeemWindow.SUCCESS" } })
		{
			Do("type " + Shop + "input_batch " + c.code);
			Do("click " + Shop + "btn_redeem_batch");
			Assert.Equal(Loc(c.key), Text(Shop + "lbl_batch"));
		}
		// GOLD1 unlocks exactly its two listed features and stores their prefs.
		Assert.True(InGameShop.GOLDEN_SHIP && InGameShop.GOLDEN_KEY && !InGameShop.GOLDEN_SHIELD);
		Assert.Equal("true", PlayerPrefs.GetString("golden_ship"));

		Restart();
		// Offline the code is never sent: the no-internet message shows and no batch line for it
		// is logged.
		Host.Online = false;
		Menu();
		Do("click " + M + "MainMenu/Buttons/btn_shop");
		Do("type " + Shop + "input_batch GOLD1");
		Do("click " + Shop + "btn_redeem_batch");
		Assert.Equal(Loc("RedeemWindow.NoInternet"), Text(Shop + "lbl_batch"));
		Assert.DoesNotContain("Batch: code GOLD1", Log);
	}

	[Fact]
	public void BatchAutomaticOfferUnlocksItsFeaturesAndShowsTheNotification()
	{
		// An offer present at start unlocks its feature, stores the pref and plays the
		// notification animation exactly once.
		Host.BatchOffer = "golden_ship";
		Menu();
		Assert.True(InGameShop.GOLDEN_SHIP);
		Assert.Equal("true", PlayerPrefs.GetString("golden_ship"));
		Assert.True(Obj(Shop + "BatchNotification").activeSelf);
		Assert.Equal(1, Obj(Shop + "BatchNotification").GetComponent<Animation>().plays);
	}

	NPC_Manager Npc { get { return Obj(Shop + "NPC_Manager").GetComponent<NPC_Manager>(); } }

	/// <summary>
	/// Types a promo code, presses redeem and returns the message label's text, read straight after
	/// the click.
	/// </summary>
	string Redeem(string code)
	{
		Do("type " + Shop + "input_promo " + code);
		Do("click " + Shop + "btn_redeem_promo");
		return Text(Shop + "lbl_promo");
	}

	[Fact]
	public void GeneratedCodesAreListedAndRedeemedWithTheirUnlock()
	{
		Host.Online = true;
		// The variable asks the menu to generate two golden_ship codes at start. It is cleared in
		// finally even if loading throws, so later tests do not generate codes.
		Environment.SetEnvironmentVariable("GAME_PROMO_GENERATE", "2 golden_ship");
		try { Menu(); } finally { Environment.SetEnvironmentVariable("GAME_PROMO_GENERATE", null); }
		Assert.Equal("[FFFF00]Succesfully created 2 promo codes with \"golden_ship\" name.", Text(Shop + "lbl_promo"));
		Assert.Contains("Total amount of promo codes: 2", Log);
		// The Parse object ids are the codes, and the log lists all of them one per line.
		string[] codes = ParseObject.GetQuery("PromoCodes").FindAsync().Result.Select(o => o.ObjectId).ToArray();
		Assert.Contains(string.Join("\n", codes), Log);

		Do("click " + M + "MainMenu/Buttons/btn_shop");
		// Redeeming stores this device's id, testID, on the code, and the unlock follows after a
		// wait.
		Assert.Equal("[FFFF00]Code succesfully redeemed!", Redeem(codes[0]));
		Do("wait 1");
		Assert.True(InGameShop.GOLDEN_SHIP);
		Assert.Equal("testID", ParseObject.GetQuery("PromoCodes").GetAsync(codes[0]).Result.Get<string>("DeviceID"));

		// These fields check a code this device has already redeemed, which the manager reports as
		// restored.
		Npc.codeToCheck = codes[0];
		Npc.checkCodeNow = true;                                     // the inspector's check
		Do("wait 1");
		Assert.Equal("[FFFF00]You succesfully restored your promo code!", Text(Shop + "lbl_promo"));
	}

	[Fact]
	public void EveryReportStateOfThePromoManager()
	{
		Host.Online = true;
		Menu();
		// Setting generateCodes makes the manager read its fields; an amount of zero gives the
		// missing-amount message.
		Npc.amountOfCodesToGenerate = 0;
		Npc.unlock = "golden_key";
		Npc.generateCodes = true;
		Do("wait 1");
		Assert.Equal("[FFFF00]Seems you haven't provided the amount or the unlock name!", Text(Shop + "lbl_promo"));
		Npc.amountOfCodesToGenerate = 2;
		Npc.generateCodes = true;
		Do("wait 1");
		// The second code is marked as redeemed by another device, directly through Parse.
		string[] codes = ParseObject.GetQuery("PromoCodes").FindAsync().Result.Select(o => o.ObjectId).ToArray();
		ParseObject other = ParseObject.GetQuery("PromoCodes").GetAsync(codes[1]).Result;
		other["Redeemed"] = true;
		other["DeviceID"] = "elsewhere";
		other.SaveAsync();

		Do("click " + M + "MainMenu/Buttons/btn_shop");
		// Redeeming again from the same device counts as a restore. Another device's code is
		// refused, and unknown and empty codes each get their own message.
		Assert.Equal("[FFFF00]Code succesfully redeemed!", Redeem(codes[0]));
		Assert.Equal("[FFFF00]You succesfully restored your promo code!", Redeem(codes[0]));
		Assert.Equal("[FFFF00]Sorry, the code you have entered was already redeemed!", Redeem(codes[1]));
		Assert.Equal("[FFFF00]Sorry, the code you have entered is invalid!", Redeem("NOSUCHCODE"));
		Assert.Equal("[FFFF00]Error. Please provide the code to check!", Redeem(""));
		Do("wait 1");
		Assert.True(InGameShop.GOLDEN_KEY);
		Host.Online = false;
		// Offline, redeeming gives the no-connection message.
		Assert.Equal("[FFFF00]Error. No internet connection!", Redeem(codes[0]));
	}

	[Fact]
	public void ParserCutsTheCodesOutOfTheListIntoTheOutputFile()
	{
		// NPC_Parser reads and writes Windows paths; here they are file names in the working folder.
		string cwd = Environment.CurrentDirectory;
		// The working folder is the data directory and is restored in finally, so the parser's
		// relative names land there.
		Environment.CurrentDirectory = dataDir;
		try
		{
			Menu();                                                  // no list yet: the parser stays off
			NPC_Parser parser = Host.Live().First(g => g.name == "NPC Parser").GetComponent<NPC_Parser>();
			// outputFile is private; the input path is derived from it by replacing output.txt
			// with input.txt.
			string output = (string)typeof(NPC_Parser).GetField("outputFile", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(parser);
			Assert.False(parser.gameObject.activeSelf);
			string[] codes = { "Ab3dE5gH7j", "Kl9nO1qR3s", "Tu5wX7zA9b" };
			// Every entry takes 201 characters plus the comment's ("Demo Studio.") from one code to the next.
			string list = string.Concat(codes.Select(c => ("{u'objectId': u'" + c + "', u'Unlock': u'golden_ship', u'Comment': u'Demo Studio.', u'Redeemed': False").PadRight(212) + "\n"));
			File.WriteAllText(output.Replace("output.txt", "input.txt"), list);
			Menu();
			// On the second load the parser finds the list and writes the codes one per line, with
			// no trailing newline.
			Assert.Equal(string.Join("\n", codes), File.ReadAllText(output));
		}
		finally { Environment.CurrentDirectory = cwd; }
	}

	[Fact]
	public void AdsInitialiseOnlineAndTheLevelEndTurnShowsOrReportsTheBackup()
	{
		// Support alone is not enough, because ads initialise only after an online menu load.
		Advertisement.isSupported = true;
		Menu();
		Do("wait 2");
		Assert.DoesNotContain("Ads: initialized", Log);              // offline
		Host.Online = true;
		Menu();
		Do("wait 2");
		Assert.Contains("Ads: initialized", Log);

		Advertisement.ready = true;
		Do("load 1");
		Do("wait 1");
		// The counter is set near its limit and grows while the level runs. Ending the level then
		// shows an ad and sets the counter back below one.
		ADSwitcher.adsShowTimeCounter = 179.5f;                     // counted while the level runs
		Do("wait 1");
		InGameGUI.gotoNextLevel = true;
		Do("wait 0.1");
		Assert.Contains("Ads: ad shown", Log);
		Assert.True(ADSwitcher.adsShowTimeCounter < 1);

		ADSwitcher.ShowADS();                                        // too soon: no ad
		// With no ad ready and enough time counted, the miss is sent as a Parse AdFailed event,
		// and still only one ad has been shown.
		Advertisement.ready = false;
		ADSwitcher.adsShowTimeCounter = 200;
		ADSwitcher.ShowADS();
		Assert.Contains(Host.Log, l => l.StartsWith("Parse event AdFailed"));
		Assert.Single(Host.Log, l => l == "Ads: ad shown");

		Advertisement.ready = true;
		// With no_ads unlocked, no ad is shown even when one is ready and enough time has passed.
		InGameShop.UnlockNewAbility("no_ads");
		ADSwitcher.adsShowTimeCounter = 200;
		ADSwitcher.ShowADS();
		Assert.Single(Host.Log, l => l == "Ads: ad shown");
	}

	[Fact]
	public void AnalyticsOnlyOnlineWithTheGameAndTheLevelStarted()
	{
		Host.Online = true;
		Do("load 1");                                                // game not started: no menu yet
		Do("wait 1");
		Do("touch Wall");
		Assert.Contains(Host.Log, l => l.StartsWith("Heatmap: ShipCrash"));   // heatmap has no gate
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Parse event") || l.StartsWith("Analytics:"));

		Restart();
		Host.Online = false;
		// Offline, nothing is sent even when the level is reached through the menu.
		Menu();
		Do("load 1");
		Do("wait 1");
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Parse event") || l.StartsWith("Analytics:"));

		Restart();
		Host.Online = true;
		Menu();
		NParseEvent.OnLevel("End");                                  // level not started
		NUnityAnalyticsEvent.OnLevelEnd("1");
		Assert.DoesNotContain(Host.Log, l => l.StartsWith("Parse event") || l.StartsWith("Analytics:"));
		Do("load 3");
		Do("wait 1");
		// A level start sends a Parse event and an analytics event carrying the level, the
		// difficulty, the settings and the version.
		Assert.Contains("Parse event Level_Start: Level=3, Difficulty=EASY, Bloom=True, No_ADS=False, Version=1.0", Log);
		Assert.Contains("Analytics: Level_Start level=3 difficulty=EASY version=1.0", Log);
		// The restart button sends its own Restarted events, and the log still holds only one
		// Level_Start.
		Do("click _GUI (3D)/Camera/Anchor/Panel GUI/btn_restart");
		Do("wait 1");
		Assert.Contains("Parse event Restarted: Level=3, Difficulty=EASY", Log);
		Assert.Contains("Analytics: Level_Restart level=3 difficulty=EASY version=1.0", Log);
		Assert.Single(Host.Log, l => l.StartsWith("Parse event Level_Start"));   // a restart is no new start
	}
}
