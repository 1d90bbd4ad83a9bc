/*
 * Drives test chambers through the text commands of Runner.Do (load, wait, key, stick, touch,
 * leave, click, drag, screen) and then checks the game's statics, scene objects, sounds and
 * Host.Log. ChamberTest writes the saved difficulty and volume before each load and waits a tenth
 * of a second, so the level starts with them. Obj resolves objects by path, falling back to
 * Host.Live for objects GameObject.Find misses. GameTest resets statics and the data folder before
 * each test, so a test can set shop flags or statics before Load and see the level start apply
 * them.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Playing a test chamber (scenes 1-21) through the runner.</summary>
public abstract class ChamberTest : GameTest
{
	/// <summary>
	/// Path prefix of the HUD; most HUD objects are named as Gui plus a child path.
	/// </summary>
	protected const string Gui = "_GUI (3D)/Camera/Anchor/Panel GUI/";
	protected const string Easy = "[FFFF00]EASY", Normal = "[00FF00]NORMAL", Hard = "[FF0000]HARD";

	/// <summary>
	/// GameObject.Find is tried first; if it gives null, the first live object whose transform Path
	/// equals the path is taken, and First throws when none matches, so a wrong path fails the test
	/// right here.
	/// </summary>
	protected static GameObject Obj(string path) { return GameObject.Find(path) ?? Host.Live().First(g => g.transform.Path == path); }
	/// <summary>
	/// Looked up on every read, so it follows the Player of a reloaded level.
	/// </summary>
	protected static Transform Ship { get { return Obj("Player").transform; } }

	/// <summary>
	/// The prefs are written before the load command so the level reads them while it starts;
	/// volume defaults to 0, the setting the sound test expects to drop one-shots.
	/// </summary>
	protected static void Load(int level, string difficulty = Easy, float volume = 0)
	{
		PlayerPrefs.SetString("difficulty_level", difficulty);
		PlayerPrefs.SetFloat("sound_volume", volume);
		Do("load " + level);
		Do("wait 0.1");
	}

	// Up from the start platform, land beside the discs, wait for the load, back to the start.
	protected static void FetchDisc()
	{
		Do("key UpArrow 0.3");
		Do("touch Platform 1");
		// 1.1 seconds on the platform is enough for one disc; the golden-ship test waits 2.5 for
		// two.
		Do("wait 1.1");
		Do("touch StartPlatform");
	}

	/// <summary>
	/// Clips recorded by the first AudioSource on LevelLogic; tests match them by name prefix, such
	/// as sound_7 for the key alarm.
	/// </summary>
	protected static List<string> Sounds { get { return Obj("LevelLogic").GetComponent<AudioSource>().played; } }
}

public class ChamberTests : ChamberTest
{
	[Fact]
	public void LevelStartResetsCountersAppliesDifficultyAndCountsANewLevelOnce()
	{
		// With Host.Online on, analytics lines are expected in Host.Log; level 0 is loaded first
		// so the later Load starts level 6 from elsewhere.
		Host.Online = true;
		Do("load 0");
		// Stale values from an earlier level, which the level start must clear.
		LevelLogic.gotRedKey = true;
		LevelLogic.containersCollected = 5;
		Load(6, Hard);
		Assert.False(LevelLogic.gotRedKey);
		Assert.Equal(0, LevelLogic.containersCollected);
		Assert.Equal(2, LevelLogic.containersInLevel);
		// Hard is expected to give a ship speed of -0.06.
		Assert.Equal(-0.06f, Player.shipSpeed);
		Assert.Equal("Level 6 ...", Obj(Gui + "Panel INFO/lbl_hint").GetComponent<UILabel>().text);
		Assert.Single(Host.Log, l => l.StartsWith("Analytics: Level_Start level=6"));
		Load(6, Hard);   // a restart of the same level is no new start
		Assert.Single(Host.Log, l => l.StartsWith("Analytics: Level_Start level=6"));
	}

	[Fact]
	public void GoldenKeyAndShieldTurnPickupsIntoCoins()
	{
		InGameShop.GOLDEN_KEY = true;
		InGameShop.GOLDEN_SHIELD = true;
		Load(2);
		Assert.Equal("Coin", Obj("SilverKey").tag);
		// The swapped key's x scale, 10/3, checked to three decimals.
		Assert.Equal(10f / 3f, Obj("SilverKey").transform.localScale.x, 3);
		Assert.Equal("Coin", Obj("BlueShield").tag);
		Assert.Equal(Player.SHIELD.GOLDEN_SHIELD, Player.shield);
		Do("touch SilverKey");
		// The coin is hidden when touched but grants no silver key.
		Assert.False(Obj("SilverKey").activeSelf);
		Assert.False(LevelLogic.gotSilverKey);
	}

	[Fact]
	public void KeyDoorBlinksItsMissingKeysOnceAlarmedThenOpensWithThem()
	{
		// Volume 1 so the alarm sound is recorded.
		Load(3, Easy, 1);
		Do("touch KeyDoor");
		bool redLit = false, redDark = false;
		// Sixteen samples 0.1 s apart, 1.6 s in all, must see the red lamp both lit and dark, so
		// it blinks rather than stays on.
		for (int i = 0; i < 16; i++)
		{
			Do("wait 0.1");
			if (Obj("KeyDoor/l_red_up").activeSelf) redLit = true; else redDark = true;
			Assert.False(Obj("KeyDoor/l_green_up").activeSelf);   // not needed
		}
		Assert.True(redLit && redDark);
		// The alarm plays exactly once over those 1.6 s, and Door_A stays closed at 1.5.
		Assert.Single(Sounds, s => s.StartsWith("sound_7"));
		Assert.Equal(1.5f, Obj("KeyDoor/Door_A").transform.localPosition.y, 2);

		Do("touch RedKey");
		Do("touch BlueKey");
		Do("wait 3");
		Assert.False(Obj("RedKey").activeSelf);
		// Door_A above 2.8 means the door opened once both keys were taken.
		Assert.True(Obj("KeyDoor/Door_A").transform.localPosition.y > 2.8f);
	}

	[Fact]
	public void GoldenKeyOpensKeyDoorAndLightsAll()
	{
		InGameShop.GOLDEN_KEY = true;
		Load(3, Easy, 1);
		Do("touch KeyDoor");
		Do("wait 3");
		Assert.True(Obj("KeyDoor/Door_A").transform.localPosition.y > 2.8f);
		Assert.True(Obj("KeyDoor/l_silver_down").activeSelf);
		// No alarm at all: the golden key opens the door without the missing-key blink.
		Assert.Empty(Sounds.Where(s => s.StartsWith("sound_7")));
	}

	[Fact]
	public void DoorOpensWhileTouchedClosesAfterAndOpensForThePatrol()
	{
		Load(3);
		Transform wing = Obj("Door/Door_A").transform;
		Do("touch Door");
		Do("wait 3");
		// The wings part, Door_A rising past 3.2 and Door_B sinking past -3.2.
		Assert.True(wing.localPosition.y > 3.2f);
		Assert.True(Obj("Door/Door_B").transform.localPosition.y < -3.2f);
		Do("leave Door");
		Do("wait 3");
		// Three seconds after leaving, Door_A is back under 1.6.
		Assert.True(wing.localPosition.y < 1.6f);
		Load(ChamberScene.PatrolDoorLevel);   // its door is the patrol's
		Do("wait 3");
		Assert.True(Obj("Door/Door_A").transform.localPosition.y > 3.2f);
	}

	[Fact]
	public void PushersMoveAndTurnTheShipWhileItIsInside()
	{
		Load(3, Normal);
		Do("touch AirPropeller/AirTrigger");   // turned 90: pushes up
		Do("wait 0.5");
		Assert.True(Player.playerRigidbody.velocity.y > 1f);
		// Player records the last trigger touched as its collided object.
		Assert.True(Player.collidedGameObject.name == "AirTrigger");
		Do("leave AirPropeller/AirTrigger");
		Do("touch AirRotator L/RotatorLeft");
		Do("wait 0.5");
		float z = Ship.eulerAngles.z;
		// A right turn reads as z between 280 and 340, that is 20 to 80 degrees below 360; after
		// leaving, half a second more must not change it.
		Assert.True(z > 280f && z < 340f, "turned right by the left rotator: " + z);
		Do("leave AirRotator L/RotatorLeft");
		Do("wait 0.5");
		Assert.Equal(z, Ship.eulerAngles.z, 1);
		Do("touch Magnetto/MagnetTrigger");
		Assert.True(Player.collideMagnetto && Player.collideRotator);
	}

	/// <summary>
	/// Velocity is read straight after the touch, with no wait. The expected directions step a
	/// quarter turn per 90 degrees, the magnet a quarter turn behind the propeller (0 gives -y
	/// against +y); 200 gives the direction of 180 and 359.99 that of 0, so the rotation is
	/// expected to snap to the nearest right angle.
	/// </summary>
	[Theory]
	[InlineData("AirPropeller", 0f, 1f, 0f)]
	[InlineData("AirPropeller", 90f, 0f, 1f)]
	[InlineData("AirPropeller", 180f, -1f, 0f)]
	[InlineData("AirPropeller", 270f, 0f, -1f)]
	[InlineData("AirPropeller", 359.99f, 1f, 0f)]   // a hair under a whole angle reads as it
	[InlineData("Magnetto", 0f, 0f, -1f)]
	[InlineData("Magnetto", 90f, 1f, 0f)]
	[InlineData("Magnetto", 200f, 0f, 1f)]
	[InlineData("Magnetto", 270f, -1f, 0f)]
	[InlineData("Magnetto", 359.99f, 0f, -1f)]
	public void PushDirectionFollowsThePushersRotation(string pusher, float angle, float x, float y)
	{
		Load(4);
		Obj(pusher).transform.rotation = Quaternion.Euler(0, 0, angle);
		Do("touch " + pusher + "/" + (pusher == "Magnetto" ? "MagnetTrigger" : "AirTrigger"));
		Vector3 v = Player.playerRigidbody.velocity.normalized;
		Assert.Equal(x, v.x, 2);
		Assert.Equal(y, v.y, 2);
	}

	[Fact]
	public void CannonPressStrokesInBothModesAndStopsWithTime()
	{
		Load(3);
		Transform a = Obj("CannonPress/PressorA").transform, b = Obj("CannonPress/PressorB").transform;
		CannonPress press = Obj("CannonPress").GetComponent<CannonPress>();
		Do("wait 2");   // mode 1: both rise together
		Assert.True(a.localPosition.y > 1.8f);
		// Mode 1 keeps A exactly 3 above B: a - 0.9 = b + 2.1 gives a - b = 3.
		Assert.Equal(a.localPosition.y - 0.9f, b.localPosition.y + 2.1f, 2);
		Do("wait 3");   // past the top (2.7) and coming down
		Assert.True(a.localPosition.y < 2.7f && a.localPosition.y > 0.9f);

		press.pressorBehaviour = 2;   // snaps to its start pose, then the pressors move apart or together
		Do("wait 0.1");
		// A tenth of a second after the switch, A is at its start pose, between 1.6 and 1.8.
		Assert.InRange(a.localPosition.y, 1.6f, 1.8f);
		float a1 = a.localPosition.y, b1 = b.localPosition.y;
		Do("wait 0.5");
		// In 0.5 s A moves 0.25, a speed of 0.5 per second, and B moves by the same amount the
		// other way.
		Assert.Equal(0.25f, System.Math.Abs(a.localPosition.y - a1), 2);
		Assert.Equal(a1 - a.localPosition.y, b.localPosition.y - b1, 3);
		LevelLogic.stopTime = true;
		Vector3 held = a.localPosition;
		Do("wait 1");
		// With stopTime set, A must not move at all over a full second.
		Assert.Equal(held, a.localPosition);
	}

	/// <summary>
	/// Only the golden row turns the shop's golden shield on; other rows take a shield by touching
	/// it, and an empty shield touches none. A matching colour or the golden shield prevents the
	/// crash.
	/// </summary>
	[Theory]
	[InlineData("RedLaser", "", true)]
	[InlineData("RedLaser", "RedShield", false)]
	[InlineData("RedLaser", "GreenShield", true)]
	[InlineData("GreenLaser", "GreenShield", false)]
	[InlineData("GreenLaser", "BlueShield", true)]
	[InlineData("BlueLaser", "BlueShield", false)]
	[InlineData("BlueLaser", "RedShield", true)]
	[InlineData("BlueLaser", "golden", false)]
	public void LaserCrashesTheShipUnlessItsShieldMatches(string laser, string shield, bool crashes)
	{
		InGameShop.GOLDEN_SHIELD = shield == "golden";
		Load(7);
		if (shield.EndsWith("Shield")) Do("touch " + shield);
		Do("touch " + laser);
		Assert.Equal(crashes, Player.state == Player.STATE.CRASH);
	}

	[Fact]
	public void ShieldIconTurnsAnOwnedShieldBackOnAfterACrash()
	{
		Load(7);
		Do("click " + Gui + "shield_red");   // not owned yet: hidden, nothing to click
		Assert.Equal(Player.SHIELD.NO_SHIELD, Player.shield);
		Do("touch GreenShield");
		// The wall crash takes the green shield off.
		Do("touch Wall");
		Assert.Equal(Player.SHIELD.NO_SHIELD, Player.shield);
		// Once owned, the shield's icon puts it back after the crash.
		Do("click " + Gui + "shield_green");
		Assert.Equal(Player.SHIELD.GREEN_SHIELD, Player.shield);
	}

	[Fact]
	public void CrashCountsPutsDiscsBackSwitchesKeyLightsOffAndRespawns()
	{
		// Recording is turned on so the crash logs its points and opens the Everyplay panel.
		NEveryPlay.START_RECORDING = true;
		Load(3);
		Do("touch StartPlatform");   // a platform is no crash
		Assert.Equal(Player.STATE.PLAY, Player.state);
		Do("key UpArrow 0.3");
		Do("touch Platform 1");
		Do("wait 1.1");
		Assert.False(Obj("Disc R").activeSelf);
		// The door is touched before the crash so its red lamp is lit; a second after the crash it
		// must be dark.
		Do("touch KeyDoor");
		Do("wait 0.2");
		Do("touch Wall");
		Assert.Equal(Player.STATE.CRASH, Player.state);
		Assert.Equal(1, Player.shipCrashedTimes);
		Assert.True(Obj("Disc R").activeSelf);
		Assert.Equal(0, LevelLogic.containersGot);
		Assert.Contains("Everyplay: points=0", Host.Log);
		Assert.Contains(Host.Log, l => l.StartsWith("Heatmap: ShipCrash"));
		Assert.True(Obj(Gui + "Panel EVERYPLAY").activeSelf);
		Do("wait 1");
		Assert.False(Obj("KeyDoor/l_red_up").activeSelf);
		Do("wait 1.2");
		Assert.Equal(Player.STATE.PLAY, Player.state);
		// About 2.2 s after the crash the ship is back in play at y 0.75, its height on the start
		// platform.
		Assert.Equal(0.75f, Ship.position.y, 2);
		Assert.Equal(1, PlayerPrefs.GetInt("total_ship_crashed"));
	}

	[Fact]
	public void ScoutingFromLevelFiveMovesTheCameraByDragAndReturns()
	{
		Load(4);
		Do("click " + Gui + "btn_scouter");   // below level 5: nothing
		Assert.Equal(Player.STATE.PLAY, Player.state);
		// Scouting did not start, so the view keeps its size of 5.
		Assert.Equal(5f, Obj("Main Camera").GetComponent<Camera>().orthographicSize);

		PlayerPrefsBase.SetBool("lefty", true);   // stabiliser and stick change sides
		Load(5);
		Assert.True(Obj(Gui + "sbtn_stab_lefty").activeSelf && !Obj(Gui + "sbtn_stab").activeSelf);
		Assert.True(Obj(Gui + "Joystick").transform.localPosition.x < 0);
		Camera cam = Obj("Main Camera").GetComponent<Camera>();
		Assert.True(cam.orthographic);
		Do("click " + Gui + "btn_scouter");
		Assert.Equal(Player.STATE.SCOUT, Player.state);
		Assert.False(Obj(Gui + "sbtn_engine").activeSelf);
		Assert.True(Obj(Gui + "scouter_lbl").activeSelf);
		// Scouting doubles the view from 5 to 10.
		Assert.Equal(10f, cam.orthographicSize);
		Do("key UpArrow 0.3");   // no flight while scouting
		Assert.Equal(0.75f, Ship.position.y, 2);
		// A drag of -5 in x moves the camera to positive x within a second.
		Do("drag " + Gui + "DragArea -5 0");
		Do("wait 1");
		Assert.True(cam.transform.position.x > 1f);
		Do("click " + Gui + "btn_scouter");
		Assert.Equal(Player.STATE.PLAY, Player.state);
		// With lefty on, ending scouting shows the engine button but keeps the right-hand
		// stabiliser hidden.
		Assert.True(Obj(Gui + "sbtn_engine").activeSelf && !Obj(Gui + "sbtn_stab").activeSelf);
		Assert.Equal(5f, cam.orthographicSize);
		// The camera goes back to x 0 and size 5.
		Assert.Equal(0f, cam.transform.position.x, 2);

		Do("click " + Gui + "btn_scouter");
		Do("touch Wall");   // a crash while scouting ends it
		Do("wait 2.5");
		Assert.False(CameraFocus.isScouting);
		Assert.True(Obj(Gui + "sbtn_engine").activeSelf && !Obj(Gui + "scouter_lbl").activeSelf);
		Assert.Equal(Player.STATE.PLAY, Player.state);
	}

	[Fact]
	public void StickAndKeysFlyTheShip()
	{
		Load(3);
		Do("stick 1 0 0.5");   // right: ship turns right and pushes right
		// 270 is a quarter turn to the right, measured down from 360.
		Assert.Equal(270f, Ship.eulerAngles.z, 1);
		Assert.True(Player.playerRigidbody.velocity.x > 0.5f);
		Do("key LeftArrow 0.2");
		// 0.2 s of LeftArrow takes z from 270 to 306, a turn of 180 degrees per second.
		Assert.Equal(306f, Ship.eulerAngles.z, 1);
		Do("key DownArrow 1");
		Assert.True(Ship.eulerAngles.z > 350f);
		float y = Ship.position.y;
		Do("key UpArrow 0.5");
		Assert.Equal(Player.STATE.IN_GAME, Player.state);
		// After half a second of thrust the ship is over 1 higher and in IN_GAME, with
		// engineSoundPlay expected false.
		Assert.True(Player.engineSoundPlay == false && Ship.position.y > y + 1f);

		Obj("Player").GetComponent<CircleControls>().enabled = false;   // a disabled ship no longer listens
		Do("stick 0 -1 0.2");
		Assert.True(Ship.eulerAngles.z > 350f);
	}

	[Fact]
	public void EscapeInFlightPausesWithTheMenuOnTopAndResumes()
	{
		Load(3);
		Do("key Escape");   // still on the start platform: not in flight
		Assert.Equal(Player.STATE.PLAY, Player.state);
		Do("key UpArrow 0.2");
		Do("key Escape");
		Assert.Equal(Player.STATE.PAUSE, Player.state);
		// The menu scene is added, not swapped in, so Player stays in the scene.
		Assert.Contains("Loaded additively scene 0 _Menu", Host.Log);
		Assert.NotNull(Obj("Player"));
		Vector3 held = Ship.position;
		Do("wait 1");
		// While paused the ship moves less than 0.1 in a second.
		Assert.True((Ship.position - held).magnitude < 0.1f);
		Do("click 3D Menu/Camera/Anchor/MenuSwitcher/MainMenu/Buttons/btn_play");
		// btn_play removes 3D Menu and resumes flight.
		Assert.Null(GameObject.Find("3D Menu"));
		Assert.Equal(Player.STATE.IN_GAME, Player.state);
		Assert.False(MainMenu.IN_MENU);
		Do("click " + Gui + "btn_menu");   // the HUD's menu button pauses the same way
		Assert.Equal(Player.STATE.PAUSE, Player.state);
		Assert.NotNull(GameObject.Find("3D Menu"));
	}

	[Fact]
	public void HintFadesInHoldsAndFadesOut()
	{
		Load(6);
		UIPanelAlpha panel = Obj(Gui + "Panel INFO").GetComponent<UIPanelAlpha>();
		Do("wait 0.8");
		// Counting the load's 0.1 s, the hint is partway in at 0.9 s and full by 2.4 s.
		Assert.InRange(panel.alpha, 0.2f, 0.8f);
		Do("wait 1.5");
		Assert.True(panel.alpha >= 1f);
		Do("wait 1.2");   // held two seconds
		Assert.True(panel.alpha >= 1f);
		Do("wait 1.1");   // then faded out in under a second
		Assert.True(panel.alpha <= 0f);

		Preload.STORYMODE = true;   // story chambers up to 5 show no level hint
		Load(5);
		Assert.Equal("", Obj(Gui + "Panel INFO/lbl_hint").GetComponent<UILabel>().text);
	}

	[Fact]
	public void IndicatorPaintsOnPickupAndDropAndGreenWhileTheProphetSpeaks()
	{
		Load(3);
		Renderer top = Obj("Player/Res/top_res").GetComponent<Renderer>(), bot = Obj("Player/Res/bot_res").GetComponent<Renderer>();
		Do("touch GreenKey");
		Do("wait 0.05");
		// The bottom lamp turns green at once; the top follows after about 0.45 s and is black
		// again by about 0.95 s, when PlayerAI holds nothing.
		Assert.Equal(Color.green, bot.material.color);
		Assert.Equal(Color.black, top.material.color);
		Do("wait 0.4");
		Assert.Equal(Color.green, top.material.color);
		Do("wait 0.5");
		Assert.Equal(Color.black, top.material.color);
		Assert.Equal(PlayerAI.OBJ.NO_OBJ, PlayerAI.obj);
		// While the prophet speaks, both lamps are green.
		TypewriterEffect.isProphetSpeaking = true;
		Do("wait 0.1");
		Assert.Equal(Color.green, top.material.color);
		Assert.Equal(Color.green, bot.material.color);
	}

	[Fact]
	public void ProjectorsTurnToTheNearShipBlinkAndRotate()
	{
		Load(3);
		Quaternion thruster = Obj("Thruster").transform.rotation;
		SpriteRenderer light = Obj("Thruster/Base/Light").GetComponent<SpriteRenderer>();
		// Values are taken before the half second so each later check shows a change: the thruster
		// turned, its light faded and the blink light changed colour.
		Color blink = Obj("BlinkLight").GetComponent<Renderer>().material.color;
		float alpha = light.color.a;
		Do("wait 0.5");
		Assert.NotEqual(Quaternion.identity, Obj("Projector").transform.rotation);
		Assert.NotEqual(thruster, Obj("Thruster").transform.rotation);
		Assert.NotEqual(alpha, light.color.a);
		Assert.NotEqual(blink, Obj("BlinkLight").GetComponent<Renderer>().material.color);
		float lz = Obj("StartPlatform/LProjector").transform.eulerAngles.z;
		Assert.True(lz < 180f && lz > 160f);
	}

	/// <summary>
	/// Each row gives a resolution and the expected menu field of view, HUD camera size, UIRoot
	/// height and outward shift of the side buttons. At 1280x720 the shift is 1; at 1280x750 and
	/// 1280x768 it falls to 0.7 and 0.6; the 4:3 and 5:4 shapes use UI heights of 1280 and 1530 and
	/// no shift.
	/// </summary>
	[Theory]
	[InlineData(1280, 1024, 75f, 0.88f, 1530, 0f)]
	[InlineData(1024, 768, 70f, 0.82f, 1280, 0f)]
	[InlineData(1280, 768, 60f, 1f, 720, 0.6f)]
	[InlineData(1280, 750, 60f, 1f, 720, 0.7f)]
	[InlineData(1280, 720, 60f, 1f, 720, 1f)]
	[InlineData(1600, 1000, 60f, 1f, 720, 0f)]
	public void ScreenShapesSetViewUiHeightAndButtonShift(int w, int h, float fov, float guiSize, int uiHeight, float shift)
	{
		Do("screen " + w + " " + h);
		try
		{
			Load(0);
			Assert.Equal(fov, Obj("3D Menu/Camera").GetComponent<Camera>().fieldOfView);
			Load(8);
			Assert.Equal(guiSize, Obj("_GUI (3D)/Camera").GetComponent<Camera>().orthographicSize);
			Assert.Equal(uiHeight, Obj("_GUI (3D)").GetComponent<UIRoot>().manualHeight);
			// Side buttons sit 3.2 plus the shift from the centre, the menu button on the left and
			// the red shield icon on the right.
			Assert.Equal(-3.2f - shift, Obj(Gui + "btn_menu").transform.position.x, 3);
			Assert.Equal(3.2f + shift, Obj(Gui + "shield_red").transform.position.x, 3);
		}
		finally { Do("screen 1280 720"); }
	}
}
