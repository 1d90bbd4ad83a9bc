// Scenes 1-21: one test chamber holding one of each level element, wired as the levels' inspector
// would. The level index is Application.loadedLevel. Layout (x right, y up): start platform at the
// origin with the ship on it, a platform with two discs up and right, the pickups, lasers, doors and
// pushers spread out to the left and above, each reachable with `touch PATH`.
using UnityEngine;

public static class ChamberScene
{
	public const int GuiLayer = 8;
	// The chamber whose door the patrol opens (the door's inspector switch).
	public const int PatrolDoorLevel = 6;

	public static void Build()
	{
		// A value chosen for this scene, as is the ship's mass: a light gravity the ship's engine can
		// beat on every difficulty.
		Physics.gravity = new Vector3(0, -3f, 0);

		BuildLevelLogic();
		BuildShip();
		BuildPlatforms();
		BuildPickups();
		BuildHazards();
		BuildPushers();
		BuildLights();
		GameObject scout = BuildCameras();
		BuildGui(scout);

		StoryParts.Build();
		MenuOnline.BuildChamber();
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return box;
	}

	static GameObject BuildLevelLogic()
	{
		GameObject go = Kit.Obj("LevelLogic");
		LevelLogic logic = go.AddComponent<LevelLogic>();
		logic.cameraDistance = 10f;
		go.AddComponent<OnTimerEvent>();
		// SoundEngine takes its three sources in order: sound, music, engine.
		for (int i = 0; i < 3; i++) go.AddComponent<AudioSource>();
		SoundEngine sound = go.AddComponent<SoundEngine>();
		sound.sounds = new AudioClip[15];
		for (int i = 0; i < sound.sounds.Length; i++) sound.sounds[i] = new AudioClip { name = "sound_" + i, length = 1f };
		sound.music_theme = new AudioClip[] { new AudioClip { name = "music_0", length = 120f }, new AudioClip { name = "music_1", length = 120f } };

		GameObject ambience = Kit.Obj("Ambience", go);
		ambience.AddComponent<AudioSource>().clip = new AudioClip { name = "ambience", length = 60f };
		ambience.AddComponent<ASourceCor>();
		return go;
	}

	static GameObject BuildShip()
	{
		GameObject ship = Kit.At(Kit.Obj("Player", null, "Player"), 0, 0.75f);
		Rigidbody body = ship.AddComponent<Rigidbody>();
		body.mass = 0.005f;
		ship.AddComponent<Player>();
		ship.AddComponent<PlayerAI>();
		ship.AddComponent<CircleControls>();

		// Layer 2 keeps the ship's own box out of its disc rays.
		GameObject collider = Kit.Obj("PlayerCollider", ship, "PlayerCollider", 2);
		Box(collider, new Vector3(1, 1, 1), false);

		GameObject res = Kit.Obj("Res", ship);
		foreach (string segment in new[] { "top_res", "mid_res", "bot_res" })
			Kit.Obj(segment, res).AddComponent<Renderer>().material.color = Color.black;
		return ship;
	}

	static void BuildPlatforms()
	{
		GameObject start = Kit.At(Kit.Obj("StartPlatform", null, "StartPlatform"), 0, 0);
		Box(start, new Vector3(4, 0.5f, 1), false);
		ProjectorAI left = Kit.At(Kit.Obj("LProjector", start), -2, 0.5f).AddComponent<ProjectorAI>();
		left.startPlatProj = true;
		left.transform.localRotation = Quaternion.Euler(0, 0, 180);

		// The disc platform hangs straight above the start: fly up, land, load, drop back.
		GameObject platform = Kit.At(Kit.Obj("Platform 1", null, "Platform"), 0, 6);
		Box(platform, new Vector3(8, 0.5f, 1), false);
		GameObject tail = Kit.At(Kit.Obj("PlatTail", platform, "TailTrigger"), 0, 0.25f);
		Box(tail, new Vector3(8, 0.2f, 1), true);
		tail.AddComponent<PlayerTail>();

		foreach (var disc in new[] { new { name = "Disc R", x = 2f }, new { name = "Disc L", x = -2f } })
		{
			GameObject go = Kit.At(Kit.Obj(disc.name, null, "Container"), disc.x, 6.75f);
			Box(go, new Vector3(1, 1, 1), true);
			go.AddComponent<Container>();
		}
	}

	// A pickup as the levels hold it: a renderer, a particle child and a Glow child (the golden
	// key and shield turn them into coins).
	static GameObject Pickup(string name, string tag, float x, float y)
	{
		GameObject go = Kit.At(Kit.Obj(name, null, tag), x, y);
		Box(go, new Vector3(1, 1, 1), true);
		go.AddComponent<Renderer>();
		Kit.Obj("Particles", go).AddComponent<ParticleSystem>();
		Kit.Obj("Glow", go).AddComponent<Renderer>();
		return go;
	}

	static void BuildPickups()
	{
		Pickup("RedKey", "RedKey", -4, 4);
		Pickup("GreenKey", "GreenKey", -6, 4);
		Pickup("BlueKey", "BlueKey", -8, 4);
		Pickup("SilverKey", "SilverKey", -10, 4);
		Pickup("RedShield", "RedShield", -4, 8);
		Pickup("GreenShield", "GreenShield", -6, 8);
		Pickup("BlueShield", "BlueShield", -8, 8);
	}

	static void BuildHazards()
	{
		foreach (var laser in new[] { new { tag = "RedLaser", x = -4f }, new { tag = "GreenLaser", x = -6f }, new { tag = "BlueLaser", x = -8f } })
			Box(Kit.At(Kit.Obj(laser.tag, null, laser.tag), laser.x, 12), new Vector3(0.2f, 4, 1), true);

		GameObject wall = Kit.At(Kit.Obj("Wall", null), 20, 0);
		Box(wall, new Vector3(1, 20, 1), false);

		// Door wings slide along their local forward, turned to the parent's up (A) and down (B).
		GameObject door = Kit.At(Kit.Obj("Door", null, "Door"), 0, 15);
		Box(door, new Vector3(2, 6, 1), true);
		Wings(door);
		door.AddComponent<OnDoorTrigger>().openThisDoor = Application.loadedLevel == PatrolDoorLevel;

		GameObject keyDoor = Kit.At(Kit.Obj("KeyDoor", null, "KeyDoor"), 5, 15);
		Box(keyDoor, new Vector3(2, 6, 1), true);
		Wings(keyDoor);
		foreach (string color in new[] { "red", "green", "blue", "silver" })
			foreach (string end in new[] { "up", "down" })
			{
				GameObject light = Kit.Obj("l_" + color + "_" + end, keyDoor);
				light.AddComponent<Renderer>();
				light.SetActive(false);
			}
		OnKeyDoorTrigger keyDoorTrigger = keyDoor.AddComponent<OnKeyDoorTrigger>();
		keyDoorTrigger.needRedKey = true;
		keyDoorTrigger.needBlueKey = true;

		GameObject press = Kit.At(Kit.Obj("CannonPress", null), 15, 10);
		foreach (var pressor in new[] { new { name = "PressorA", y = 0.8999786f }, new { name = "PressorB", y = -2.100021f } })
		{
			GameObject go = Kit.Obj(pressor.name, press);
			go.transform.localPosition = new Vector3(1.22871f, pressor.y, 8.981188f);
			go.transform.localRotation = Quaternion.Euler(-90, 0, 0);
			Box(go, new Vector3(1, 1, 1), false);
		}
		// Odd chambers press in mode 1, even ones in mode 2.
		press.AddComponent<CannonPress>().pressorBehaviour = Application.loadedLevel % 2 == 0 ? 2 : 1;
	}

	static void Wings(GameObject door)
	{
		GameObject a = Kit.Obj("Door_A", door);
		a.transform.localPosition = new Vector3(0, 1.5f, 0);
		a.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		GameObject b = Kit.Obj("Door_B", door);
		b.transform.localPosition = new Vector3(0, -1.5f, 0);
		b.transform.localRotation = Quaternion.Euler(90, 0, 0);
	}

	// Each pusher's trigger is a child: the pusher reads its parent's rotation, turned by a quarter
	// from one chamber to the next (the propeller at 90 in chamber 3, the magnet at 0 in chamber 4).
	static void BuildPushers()
	{
		int level = Application.loadedLevel;
		GameObject propeller = Kit.At(Kit.Obj("AirPropeller", null), -14, 4);
		propeller.transform.localRotation = Quaternion.Euler(0, 0, 90 * ((level + 2) % 4));
		propeller.AddComponent<AirPropeller>();
		Box(Kit.Obj("AirTrigger", propeller, "AirTrigger"), new Vector3(2, 4, 1), true);

		GameObject magnet = Kit.At(Kit.Obj("Magnetto", null), -14, 10);
		magnet.transform.localRotation = Quaternion.Euler(0, 0, 90 * (level % 4));
		magnet.AddComponent<Magnetto>();
		Box(Kit.Obj("MagnetTrigger", magnet, "MagnetTrigger"), new Vector3(2, 4, 1), true);

		foreach (var rotator in new[] { new { name = "AirRotator L", tag = "RotatorLeft", x = -18f }, new { name = "AirRotator R", tag = "RotatorRight", x = -20f } })
		{
			GameObject go = Kit.At(Kit.Obj(rotator.name, null), rotator.x, 4);
			go.AddComponent<AirRotator>().rotateSpeed = 2f;
			Box(Kit.Obj(rotator.tag, go, rotator.tag), new Vector3(2, 4, 1), true);
		}
	}

	static void BuildLights()
	{
		Kit.At(Kit.Obj("Projector", null), 4, 3).AddComponent<ProjectorAI>();

		GameObject thruster = Kit.At(Kit.Obj("Thruster", null), -2, 10);
		Kit.Obj("Light", Kit.Obj("Base", thruster)).AddComponent<SpriteRenderer>();
		ProjectorAI blink = thruster.AddComponent<ProjectorAI>();
		blink.rotateAndBlink = true;
		blink.rotSpeed = 3f;

		Kit.At(Kit.Obj("BlinkLight", null), 2, 10).AddComponent<Renderer>().gameObject.AddComponent<BlinkLight>();
	}

	static GameObject BuildCameras()
	{
		// The scout target: dragging moves it and the level camera follows it while scouting.
		GameObject scout = Kit.At(Kit.Obj("ScoutTarget", null, "GUICamera"), 0, 0.75f);
		scout.AddComponent<UIDraggableCamera>();
		scout.AddComponent<RepositionToTarget>();

		GameObject cam = Kit.At(Kit.Obj("Main Camera", null, "MainCamera"), 0, 0.75f, -10);
		Camera camera = cam.AddComponent<Camera>();
		camera.orthographic = true;
		camera.orthographicSize = 5f;
		cam.AddComponent<CameraScrolling>();
		cam.AddComponent<CameraFocus>();
		return scout;
	}

	static void BuildGui(GameObject scout)
	{
		// The 3D GUI sits below the chamber, out of the ship's way.
		GameObject root = Kit.At(Kit.Obj("_GUI (3D)", null, "Untagged", GuiLayer), 0, -100);
		root.AddComponent<UIRoot>();
		root.AddComponent<OverwriteGUIpos>();
		GameObject camObj = Kit.Obj("Camera", root, "Untagged", GuiLayer);
		Camera uiCam = camObj.AddComponent<Camera>();
		uiCam.orthographic = true;
		uiCam.orthographicSize = 1f;
		camObj.AddComponent<UICamera>().eventReceiverMask = 1 << GuiLayer;
		camObj.AddComponent<OverwriteCamFOV>();
		GameObject anchor = Kit.Obj("Anchor", camObj, "Untagged", GuiLayer);
		GameObject panel = Kit.Obj("Panel GUI", anchor, "Untagged", GuiLayer);
		const string gui = "_GUI (3D)/Camera/Anchor/Panel GUI";

		// HUD buttons: left side
		Kit.At(Kit.Button("btn_menu", panel, gui, "MenuPause", GuiLayer), -3.2f, 1.8f);
		Kit.At(Kit.Obj("btn_music", panel, "Untagged", GuiLayer), -2.8f, 1.8f);
		Kit.At(Kit.Obj("btn_shop", panel, "Untagged", GuiLayer), -2.4f, 1.8f);
		Kit.At(Kit.Button("btn_restart", panel, gui, "RestartLevel", GuiLayer), -2.0f, 1.8f);
		Kit.At(Kit.Obj("sbtn_engine", panel, "Untagged", GuiLayer), -3.2f, -1.6f);
		Kit.At(Kit.Obj("sbtn_stab", panel, "Untagged", GuiLayer), -2.4f, -1.6f);
		Kit.At(Kit.Label("profile_lbl_1", panel).gameObject, -3.2f, 1.4f);
		Kit.At(Kit.Obj("_AchieveEndPos1", panel, "Untagged", GuiLayer), -3.2f, 1.0f);
		Kit.At(Kit.Obj("_AchieveEndPos2", panel, "Untagged", GuiLayer), -3.2f, 1.2f);
		// right side
		Kit.At(Kit.Obj("sbtn_ltouch", panel, "Untagged", GuiLayer), 2.4f, -1.6f);
		Kit.At(Kit.Obj("sbtn_rtouch", panel, "Untagged", GuiLayer), 3.2f, -1.6f);
		Kit.At(Kit.Obj("sbtn_stab_lefty", panel, "Untagged", GuiLayer), 2.4f, -1.2f);
		Kit.At(Kit.Label("beta_test_lbl", panel, "BETA").gameObject, 3.2f, 1.8f);
		Kit.At(Kit.Button("shield_red", panel, gui, "RedShieldOn", GuiLayer), 3.2f, 1.4f);
		Kit.At(Kit.Button("shield_green", panel, gui, "GreenShieldOn", GuiLayer), 3.2f, 1.2f);
		Kit.At(Kit.Button("shield_blue", panel, gui, "BlueShieldOn", GuiLayer), 3.2f, 1.0f);
		string[] icons = { "ico_container", "ico_container2", "ico_redkey", "ico_greenkey", "ico_bluekey", "ico_yellowkey" };
		for (int i = 0; i < icons.Length; i++)
			Kit.At(Kit.Obj(icons[i], panel, "Untagged", GuiLayer), 2.8f, 1.8f - 0.2f * i);

		GameObject joy = Kit.At(Kit.Obj("Joystick", panel, "Untagged", GuiLayer), 2.8f, -1.4f);
		UILabel scouterLabel = Kit.Label("scouter_lbl", panel, "SCOUTING");
		UISprite highlight = Kit.Obj("scouterHighlight", panel, "Untagged", GuiLayer).AddComponent<UISprite>();
		Kit.Button("btn_scouter", panel, "Main Camera", "Scouter", GuiLayer);
		// Dragging here moves the scout target while scouting.
		GameObject drag = Kit.Obj("DragArea", panel, "Untagged", GuiLayer);
		Box(drag, new Vector3(8, 4, 1), true);
		drag.AddComponent<CamCustom>().draggableCamera = scout.GetComponent<UIDraggableCamera>();

		GameObject info = Kit.Obj("Panel INFO", panel, "Untagged", GuiLayer);
		Kit.At(info, -3.2f, 0.6f);
		UIPanelAlpha infoAlpha = info.AddComponent<UIPanelAlpha>();
		UILabel hint = Kit.Label("lbl_hint", info);

		GameObject result = Kit.Obj("Panel RESULT", panel, "Untagged", GuiLayer);
		Kit.Label("lbl_points", result);
		Kit.Label("lbl_best", result);
		Kit.Button("btn_next", result, gui, "NextLevel", GuiLayer);
		Kit.Button("btn_restart", result, gui, "RestartLevel", GuiLayer);
		Kit.Label("lbl_everyplay", Kit.Obj("Panel EVERYPLAY", panel, "Untagged", GuiLayer), "Everyplay");

		GameObject achievements = Kit.Obj("Achievements", panel, "Untagged", GuiLayer);
		Kit.Label("_lbl_achieve", achievements);
		foreach (string anime in new[] { "Start anime", "Back anime", "Start anime2", "Back anime2" })
			achievements.AddComponent<iTweenEvent>().tweenName = anime;
		achievements.AddComponent<Achievements>();

		InGameGUI inGameGui = panel.AddComponent<InGameGUI>();
		inGameGui.scouter_lbl = scouterLabel;
		inGameGui.scouterHighlight = highlight;
		inGameGui.sbtn_engine = panel.transform.Find("sbtn_engine");
		inGameGui.sbtn_stab = panel.transform.Find("sbtn_stab");
		inGameGui.sbtn_stab_lefty = panel.transform.Find("sbtn_stab_lefty");
		inGameGui.sbtn_ltouch = panel.transform.Find("sbtn_ltouch");
		inGameGui.sbtn_rtouch = panel.transform.Find("sbtn_rtouch");
		inGameGui.analogJoy = joy.transform;
		HintEngine hintEngine = panel.AddComponent<HintEngine>();
		hintEngine.panelObj = infoAlpha;
		hintEngine.lbl_hint = hint;
		panel.AddComponent<RepositionGUIbtns>();
	}
}
