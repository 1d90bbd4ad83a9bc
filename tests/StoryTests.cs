/*
 * Plays story, intro and outro scenes frame by frame, records what appears on screen and compares
 * it with the localized dialogue arrays in NLocExtention. Step runs Host.Frame until the given
 * game time has passed and calls a look callback after each frame. TypedLines and IntroBalloons
 * use Step to note each line or balloon once, on the frame it first appears. Other tests cover
 * promo camera shots, editor tools, the fly camera, the credits depth and the stopping of
 * off-screen animations.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Story dialogue, intro, outro, promo shots, editor tools and small parts
/// through the runner's scenes.</summary>
public class StoryTests : GameTest
{
	const string M = "3D Menu/Camera/Anchor/MenuSwitcher/";
	/// <summary>
	/// Path of the dialogue GUI inside level scenes.
	/// </summary>
	const string Eilos = "_GUI (3D)/Camera/Anchor/Eilos/";

	static GameObject Obj(string path) { return GameObject.Find(path) ?? Host.Live().First(g => g.transform.Path == path); }

	// Frames for that long, with a look after each one.
	static void Step(float seconds, Action look)
	{
		float end = Time.time + seconds;
		// The 1e-4 margin ends the loop when float time lands just below the end, instead of
		// running one more frame.
		while (Time.time < end - 1e-4f) { Host.Frame(); look(); }
	}

	// A story-mode start of the menu.
	static void StoryMenu()
	{
		// Story mode is a pref, so it must be set before the menu loads.
		PlayerPrefs.SetString("storymode", "true");
		Do("load 0");
		Do("wait 1");
	}

	// The lines a chamber types, each with its speaker, as each line's typing starts.
	static List<string> TypedLines(float seconds)
	{
		UILabel label = Obj(Eilos + "Balloon/lbl_eilos").GetComponent<UILabel>();
		TypewriterEffect typing = null;
		var lines = new List<string>();
		Step(seconds, () =>
		{
			TypewriterEffect now = label.GetComponent<TypewriterEffect>();
			// A line's typing start shows up as a new TypewriterEffect on the label. The reference
			// comparison records each line once, prefixed by the hero who is speaking.
			if (now != null && now != typing) lines.Add(EilosEngine.actingHero + ": " + label.text);
			typing = now;
		});
		return lines;
	}

	[Fact]
	public void StoryChamberTypesItsLinesAndTheRouteTriggerStoresTheDecision()
	{
		StoryMenu();
		Do("load 2");
		// 45 seconds of chamber 2 give twelve lines, in the order of eilosDialogsBase.
		List<string> lines = TypedLines(45);
		Assert.Equal(12, lines.Count);
		Assert.Equal("BLACK: Chamber #2: The doors.", lines[0]);
		// The Prophet says only his listed lines (10 and 11 here).
		Assert.Equal(NLocExtention.eilosDialogsBase.Select((l, i) => (i >= 10 ? "PROPHET: " : "BLACK: ") + l), lines);
		// The last line stays on the label after its typing ends.
		Assert.Equal("This is so intense...", Obj(Eilos + "Balloon/lbl_eilos").GetComponent<UILabel>().text);

		Do("load 4");
		Do("wait 1");
		// Each route trigger stores its letter as the decision, and the later trigger replaces the
		// earlier letter.
		Do("touch Route Speed");
		Do("wait 0.5");
		Assert.Equal("A", PlayerPrefs.GetString("story_decisions"));
		// Chamber 4's dialogue array holds the speed choice at index 6.
		Assert.Contains("prefer speed", NLocExtention.eilosDialogsBase[6]);
		Do("touch Route Stability");
		Do("wait 0.5");
		Assert.Equal("B", PlayerPrefs.GetString("story_decisions"));

		// Out of story mode the chamber stays silent.
		PlayerPrefs.SetString("storymode", "false");
		Restart();
		Do("load 0");
		Do("load 1");
		Do("wait 5");
		// Out of story mode, the label is still empty after five seconds.
		Assert.Equal("", Obj(Eilos + "Balloon/lbl_eilos").GetComponent<UILabel>().text);
	}

	[Fact]
	public void TypewriterWaitsLongerAfterPunctuationAndAnInterruptMovesToTheNextLine()
	{
		StoryMenu();
		Do("load 1");
		UILabel label = Obj(Eilos + "Balloon/lbl_eilos").GetComponent<UILabel>();
		// When each length of the line was first shown.
		var shownAt = new Dictionary<int, float>();
		// Records the first time each text length was reached, so the gaps between characters can
		// be measured.
		Step(2.5f, () => { if (!shownAt.ContainsKey(label.text.Length)) shownAt[label.text.Length] = Time.time; });
		Assert.Equal("Chamber #1: The beginning.", label.text);
		Assert.True(TypewriterEffect.finishedWriting);
		int colon = label.text.IndexOf(':') + 1;
		// The character after the colon came about 0.1 s after it, while the colon came about 0.03
		// s after the character before it, so punctuation lengthens the pause.
		Assert.InRange(shownAt[colon + 1] - shownAt[colon], 0.09f, 0.12f);
		Assert.InRange(shownAt[colon] - shownAt[colon - 1], 0.02f, 0.04f);
		// The talking mark hid itself once the line was typed.
		Assert.False(Obj(Eilos + "Talking").activeSelf);

		Do("wait 1.5");   // into the second line
		Assert.True(Obj(Eilos + "Talking").activeSelf);
		// The interrupt freezes the partial text, removes the typewriter and leaves
		// finishedWriting false; two seconds later the next line begins.
		TypewriterEffect.INTERUPT_DIALOG = true;
		string partial = label.text;
		Do("wait 0.5");
		Assert.Equal(partial, label.text);
		Assert.True(partial.Length < NLocExtention.eilosDialogsBase[1].Length);
		Assert.False(TypewriterEffect.finishedWriting);
		Assert.Null(label.GetComponent<TypewriterEffect>());
		Do("wait 2");
		Assert.StartsWith("My Codename", label.text);
	}

	// The intro's balloons as each appears: balloon index and its text.
	static List<string> IntroBalloons(float seconds, IntroAnimation intro)
	{
		var shown = new List<string>();
		// Four balloons; a balloon counts as shown on the frame it turns active.
		bool[] was = new bool[4];
		Step(seconds, () =>
		{
			// The callback does nothing once the intro object is destroyed, as happens when the
			// scene changes to the level.
			if (intro == null) return;
			for (int i = 0; i < 4; i++)
			{
				bool now = intro.balloonAlphas[i].gameObject.activeSelf;
				if (now && !was[i]) shown.Add(i + " " + intro.balloonText[i].text);
				was[i] = now;
			}
		});
		return shown;
	}

	[Fact]
	public void IntroShowsItsTwentyOneLinesInOrderAndEndsInTheChosenLevel()
	{
		Do("load 0");
		Do("wait 1");
		Do("click " + M + "MainMenu/Buttons/btn_options");
		Do("click " + M + "Options/chk_power_save");   // 33 frames a second
		Do("click " + M + "Options/btn_back");
		Do("click " + M + "MainMenu/Buttons/btn_play");
		// On a first start, level 1 goes through intro scene 22.
		Do("click " + M + "Levels/1");
		Assert.Equal(22, Application.loadedLevel);
		IntroAnimation intro = UnityEngine.Object.FindObjectOfType<IntroAnimation>();
		// Skip is not available at the start of the intro.
		Assert.Contains("nothing active", Do("click _GUI (2D)/Anchor/btn_skip"));
		List<string> shown = IntroBalloons(70, intro);
		// The balloon index for each of the 21 intro lines, in order.
		int[] balloons = { 0, 0, 1, 1, 2, 1, 1, 1, 0, 1, 0, 1, 1, 1, 0, 1, 1, 1, 3, 0, 1 };
		Assert.Equal(balloons.Select((b, i) => b + " " + NLocExtention.introDialogsBase[i]), shown);
		Assert.Equal("0 Ehm...", shown[0]);
		Assert.Equal(1, Application.loadedLevel);
		// After the intro, the power-save frame rate still applies in the level.
		Assert.Equal(33, Application.targetFrameRate);
	}

	[Fact]
	public void IntroSkipAppearsAfterTenSecondsAndLeavesForTheLevel()
	{
		// When the intro is loaded directly, tempLevel decides which level it leaves for.
		IntroAnimation.tempLevel = 3;
		Do("load 22");
		// Skip is still inactive at 9.5 s and is shown by 10.5 s.
		Do("wait 9.5");
		Assert.Contains("nothing active", Do("click _GUI (2D)/Anchor/btn_skip"));
		Do("wait 1");
		Do("click _GUI (2D)/Anchor/btn_skip");
		Assert.Equal(3, Application.loadedLevel);
		// Without the menu's power-save setting, the target frame rate is Unity's default of -1.
		Assert.Equal(-1, Application.targetFrameRate);
	}

	[Fact]
	public void IntroFontTweaksFollowTheLanguage()
	{
		// language, first line, Prophet's and king's text size at the end
		var cases = new[] { new { lang = "en", first = "Ehm...", player = 20, king = 20 },
			new { lang = "de", first = "Ähm...", player = 17, king = 16 }, new { lang = "ru", first = "Хм…", player = 18, king = 17 },
			new { lang = "uk", first = "Хм…", player = 16, king = 17 }, new { lang = "en-PH", first = "Uh...", player = 18, king = 17 } };
		foreach (var c in cases)
		{
			// The language is changed before loading. By the end, the third Prophet and king
			// balloons hold the size chosen for that language.
			SmartLocalization.LanguageManager.Instance.ChangeLanguage(c.lang);
			Do("load 22");
			IntroAnimation intro = UnityEngine.Object.FindObjectOfType<IntroAnimation>();
			List<string> shown = IntroBalloons(64, intro);
			Assert.Equal("0 " + c.first, shown[0]);
			// The size sits in x and y of localScale, with z kept at 1.
			Assert.Equal(new Vector3(c.player, c.player, 1), intro.playerBalloon[2].localScale);
			Assert.Equal(new Vector3(c.king, c.king, 1), intro.kingBalloon[2].localScale);
		}
	}

	[Fact]
	public void OutroTalksInOrderTypesItsInfoBlowsUpTheShipAndEndsOnTheTV()
	{
		Do("load 23");
		OutroAnime outro = UnityEngine.Object.FindObjectOfType<OutroAnime>();
		EilosEngine superComp = outro.eilosEngine;
		var shown = new List<string>();
		var typed = new List<string>();
		bool[] was = new bool[25];
		// Whether the SuperComp effect was active on any frame.
		bool effect = false;
		Action look = () =>
		{
			for (int i = 0; i < 25; i++)
			{
				bool now = outro.BALLOONS[i].activeSelf;
				// Each balloon's speaker is taken from which talking object is active on the frame
				// the balloon appears.
				if (now && !was[i]) shown.Add(i + " " + (outro.talkingObjects[1].activeSelf ? "SuperComp" : "Prophet") + ": " + superComp.outroLabels[i].text);
				was[i] = now;
			}
			// An info text counts once its typewriter is gone, meaning it is fully typed; repeats
			// of the last text are skipped.
			if (outro.infoLabel.GetComponent<TypewriterEffect>() == null && outro.infoLabel.text != "" && typed.LastOrDefault() != outro.infoLabel.text)
				typed.Add(outro.infoLabel.text);
			effect |= superComp.superCompEffect.activeSelf;
		};
		// After 106 seconds: all four info texts have been typed, the effect has run, and 20 of
		// the 25 balloons have appeared.
		Step(106, look);
		Assert.Equal(new[] { 1, 2, 3, 4 }.Select(n => SmartLocalization.LanguageManager.Instance.GetTextValue("OutroTyping." + n)), typed);
		Assert.True(effect);
		Assert.Equal(20, shown.Count);

		// CP_5 has carried the ship into the RIP trigger.
		Assert.False(outro.animationObjects[0].activeSelf);
		Assert.NotNull(GameObject.Find("Explosion"));
		Step(22, look);
		// 0 = Prophet, 1 = SuperComp, line by line.
		string speakers = "0001000100111101010011111";
		Assert.Equal(NLocExtention.eilosDialogsBase.Select((l, i) => i + " " + (speakers[i] == '1' ? "SuperComp" : "Prophet") + ": " + l), shown);
		Assert.Equal("24 SuperComp: Where did he go?..", shown[24]);
		Assert.True(outro.tvEnding.activeSelf);
		// Two seconds after the TV ending, the menu scene loads on its main screen.
		Do("wait 2");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(MenuSwitcher.MENU_STATE.MAIN_MENU, MenuSwitcher.statesEnum);
	}

	[Fact]
	public void OutroSkipGoesToTheMenu()
	{
		Do("load 23");
		// Skip is available after ten seconds and returns to the menu with no level started.
		Do("wait 10.1");
		Do("click _GUI (2D)/Anchor/btn_skip");
		Assert.Equal(0, Application.loadedLevel);
		Assert.False(LevelLogic.LEVEL_STARTED);
	}

	[Fact]
	public void PromoShotsZoomDriftAndOpenTheDoor()
	{
		Do("load " + StoryParts.PromoCamLevel);
		Camera cam = Obj("Main Camera").GetComponent<Camera>();
		Vector3 from = cam.transform.position;
		// The zoom shot sets the orthographic size to 6.5, drifts up and right, and turns camera
		// scrolling off.
		Do("touch PromoTrigger");
		Do("wait 3");
		Assert.Equal(6.5f, cam.orthographicSize, 1);
		Assert.True(cam.transform.position.x > from.x && cam.transform.position.y > from.y);
		Assert.False(cam.GetComponent<CameraScrolling>().enabled);
		Do("load 18");   // the shot's reversed turning stays in its own scene
		Do("key LeftArrow 0.5");
		// In level 18, left turning reaches 90 degrees, so the promo shot's reversed turning did
		// not carry over.
		Assert.Equal(90f, Obj("Player").transform.eulerAngles.z, 1);

		Do("load " + StoryParts.PromoFinLevel);
		cam = Obj("Main Camera").GetComponent<Camera>();
		Do("touch PromoTrigger");
		Do("wait 0.7");
		// At 0.7 s into the final shot, laser 1 is off and laser 5 is still on.
		Assert.False(Obj("PromoLaser 1").activeSelf);
		Assert.True(Obj("PromoLaser 5").activeSelf);
		Do("touch StartPlatform");   // delivers the disc the shot starts with
		Do("wait 0.3");
		Assert.True(Obj("PromoDoor/l_red_up").activeSelf && Obj("PromoDoor/l_silver_down").activeSelf);
		Assert.False(Obj("PromoDoor/l_blue_up").activeSelf);
		// Four seconds later the last laser is off, the blue light shows, the door has risen above
		// 2.9 and the camera has zoomed below 3.8.
		Do("wait 4");
		Assert.False(Obj("PromoLaser 5").activeSelf);
		Assert.True(Obj("PromoDoor/l_blue_up").activeSelf);
		Assert.True(Obj("PromoDoor/Door_A").transform.localPosition.y > 2.9f);
		Assert.True(cam.orthographicSize < 3.8f);
		Assert.False(cam.GetComponent<CameraScrolling>().enabled);
	}

	[Fact]
	public void EditorToolsClearStaticFlagsOncePlaceTailsAndTheTailBlocksTurning()
	{
		Do("load " + StoryParts.EditorToolsLevel);
		Do("wait 0.5");
		// Each static object is logged once, in any order, and its static flag is cleared.
		Assert.Equal(new[] { "SO: StartPlatform", "SO: Platform 1", "SO: Wall" }.OrderBy(s => s), Host.Log.Where(l => l.StartsWith("SO: ")).OrderBy(s => s));
		Assert.False(Obj("Wall").isStatic);
		GameObject[] tails = GameObject.FindGameObjectsWithTag("TailTrigger");
		Assert.Equal(2, tails.Length);
		// The tail trigger is 8/68 (about 0.1176) units wide and sits at the platform's position.
		Assert.Equal(8 / 68f, tails[0].GetComponent<BoxCollider>().size.x, 4);
		Assert.Equal(Obj("Platform 1").transform.position, tails[0].transform.position);
		// Inside a tail trigger rotation is blocked, and leaving the trigger allows it again.
		Do("touch Editor Tools/PlatTail");
		Assert.False(Player.allowRotation);
		Do("leave Editor Tools/PlatTail");
		Assert.True(Player.allowRotation);
	}

	[Fact]
	public void FlyCameraMovesByWasdAndFindPlayerFindsTheShip()
	{
		Do("load " + StoryParts.EditorToolsLevel);
		Do("wait 0.1");
		Assert.Equal(Obj("Player").transform, FindPlayer.playerTr);
		Transform fly = Obj("Fly Camera").transform;
		Vector3 from = fly.position;
		// One second of D moves about 6 units right and half a second of S about 3 units down, so
		// roughly 6 units a second either way.
		Do("key D 1");
		Assert.InRange(fly.position.x - from.x, 5.5f, 6.5f);
		Do("key S 0.5");
		Assert.InRange(fly.position.y - from.y, -3.3f, -2.7f);
	}

	[Fact]
	public void CreditsLabelDepthCyclesAndOffscreenAnimationsStop()
	{
		Do("load 0");
		Do("wait 0.5");
		UILabel credits = Obj(M + "MainMenu/Credits").GetComponent<UILabel>();
		int depth = credits.depth;
		Do("wait 1");
		// While the credits are hidden their depth stays the same; once they are shown, it rises
		// by about five within a second.
		Assert.Equal(depth, credits.depth);
		Do("click " + M + "MainMenu/btn_credits");
		Do("wait 1");
		Assert.InRange(credits.depth - depth, 4, 6);

		Do("load 1");
		Do("wait 0.2");
		GameObject beacon = Obj("Beacon");
		Vector3 far = beacon.transform.position;
		// The beacon is put in front of the camera and then moved back out of view. Out of view,
		// its Animation2D and EffectsEngine are turned off, and they come back on in view.
		beacon.transform.position = Obj("Main Camera").transform.position + new Vector3(0, 0, 10);
		Do("wait 0.1");
		beacon.transform.position = far;
		Do("wait 0.1");
		Assert.False(beacon.GetComponent<Animation2D>().enabled || beacon.GetComponent<EffectsEngine>().enabled);
		beacon.transform.position = Obj("Main Camera").transform.position + new Vector3(0, 0, 10);
		Do("wait 0.1");
		Assert.True(beacon.GetComponent<Animation2D>().enabled && beacon.GetComponent<EffectsEngine>().enabled);
	}
}
