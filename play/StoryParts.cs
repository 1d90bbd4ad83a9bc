// The chambers' story parts, added at the end of the chamber builder: Black's dialogue (EilosEngine,
// its balloon label and talking mark) in the story chambers, chamber 4's route triggers, a beacon
// with RenderOptimizer in every chamber, the editor tools in chamber 16, and the promo shots on
// the level camera in scenes 24 (PromoCam) and 25 (PromoFin).
using System.Collections.Generic;
using UnityEngine;

public static class StoryParts
{
	public const int EditorToolsLevel = 16, PromoCamLevel = 24, PromoFinLevel = 25;

	// The chambers NLocExtention writes lines for, with the indexes of the Prophet's lines.
	static readonly Dictionary<int, int[]> prophetLines = new Dictionary<int, int[]> {
		{ 1, new int[0] }, { 2, new[] { 10, 11 } }, { 3, new[] { 13, 15 } }, { 4, new[] { 7 } },
		{ 5, new[] { 10, 12, 13, 15 } }, { 6, new int[0] }, { 18, new int[0] }, { 20, new[] { 1 } } };

	public static void Build()
	{
		int level = Application.loadedLevel;
		// A lit beacon far right whose animations RenderOptimizer stops while it is out of sight.
		GameObject beacon = Kit.At(Kit.Obj("Beacon"), 40, 6);
		beacon.AddComponent<Renderer>();
		beacon.AddComponent<Animation2D>();
		beacon.AddComponent<EffectsEngine>();
		beacon.AddComponent<RenderOptimizer>();
		if (prophetLines.ContainsKey(level)) Dialogue(prophetLines[level]);
		if (level == 4) RouteTriggers();
		if (level == EditorToolsLevel) EditorTools();
		if (level == PromoCamLevel) PromoCamShot();
		if (level == PromoFinLevel) PromoFinShot();
	}

	static void Dialogue(int[] prophet)
	{
		GameObject anchor = GameObject.Find("_GUI (3D)/Camera/Anchor");
		// The typewriter plays the talk sound from its label's grandparent.
		GameObject eilos = Kit.Obj("Eilos", anchor, "Untagged", ChamberScene.GuiLayer);
		eilos.transform.localPosition = new Vector3(0, 1.4f, 0);
		eilos.AddComponent<AudioSource>().clip = new AudioClip { name = "talk", length = 0.05f };
		// Started from a chamber (no menu before it), the chamber needs its own language monitor.
		if (!ServerConfig.GAME_STARTED)
			eilos.AddComponent<NLocExtention>();
		EilosEngine engine = eilos.AddComponent<EilosEngine>();
		GameObject balloon = Kit.Obj("Balloon", eilos, "Untagged", ChamberScene.GuiLayer);
		engine.dialogLabel = Kit.Label("lbl_eilos", balloon);
		// Shown while a line is typed; hides itself when the typing and the sound are over.
		GameObject talking = Kit.Obj("Talking", eilos, "Untagged", ChamberScene.GuiLayer);
		talking.AddComponent<IntroOnTypeEnd>();
		talking.SetActive(false);
		engine.talkingObject = talking;
		engine.prophetLines = new List<int>(prophet);
	}

	// Chamber 4: the fast route (trigger 1, decision "A") and the stable one (trigger 2, "B").
	static void RouteTriggers()
	{
		string[] routes = { "Route Speed", "Route Stability" };
		for (int i = 0; i < routes.Length; i++)
		{
			GameObject route = Kit.At(Kit.Obj(routes[i]), i == 0 ? 10 : -24, 6);
			BoxCollider box = route.AddComponent<BoxCollider>();
			box.size = new Vector3(2, 4, 1);
			box.isTrigger = true;
			route.AddComponent<GetTrigger>().storyTriggerID = i + 1;
		}
	}

	// The level designer's tools, ticked: the static flags cleared once, the platforms' tail
	// triggers placed by PlatTailInst (so the tail this chamber's builder places goes), a free
	// camera and the player finder.
	static void EditorTools()
	{
		foreach (string path in new[] { "Wall", "StartPlatform", "Platform 1" })
			GameObject.Find(path).isStatic = true;
		Object.DestroyImmediate(GameObject.Find("Platform 1/PlatTail"));

		GameObject tail = Kit.Obj("PlatTail", null, "TailTrigger");
		tail.transform.localScale = new Vector3(68, 1, 1);
		BoxCollider box = tail.AddComponent<BoxCollider>();
		box.size = new Vector3(1, 0.2f, 1);
		box.center = new Vector3(0, 0.25f, 0);
		box.isTrigger = true;
		tail.AddComponent<PlayerTail>();
		Host.RegisterPrefab("Prefabs/PlatTail", tail);

		GameObject tools = Kit.Obj("Editor Tools");
		tools.AddComponent<FindAllStaticObjects>().disableTS = true;
		tools.AddComponent<PlatTailInst>().timeToInst = true;
		tools.AddComponent<FindPlayer>();

		GameObject fly = Kit.At(Kit.Obj("Fly Camera"), 0, 3);
		fly.AddComponent<Camera>();
		fly.AddComponent<FlyCamera>().spd = 6;
	}

	// A promo shot films through the level camera and has no scouting (no scout target beyond
	// chamber 21), so no scouter button.
	static GameObject PromoCamera()
	{
		Object.DestroyImmediate(GameObject.Find("_GUI (3D)/Camera/Anchor/Panel GUI/btn_scouter"));
		return GameObject.Find("Main Camera");
	}

	static void PromoCamShot()
	{
		PromoCamera().AddComponent<PromoCam>();
		Trigger("PromoTrigger", 0, 3, false);
	}

	// Five lasers that go off by the marked trigger, and a door whose eight lamps light once the
	// disc the ship starts with is delivered; then the door opens.
	static void PromoFinShot()
	{
		PromoFin fin = PromoCamera().AddComponent<PromoFin>();
		Trigger("PromoTrigger", 0, 3, true);
		fin.lasers = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			fin.lasers[i] = Kit.At(Kit.Obj("PromoLaser " + (i + 1)), 8 + i, 3);
			fin.lasers[i].AddComponent<Renderer>();
		}
		GameObject door = Kit.At(Kit.Obj("PromoDoor"), 14, 3);
		door.tag = "KeyDoor";
		door.AddComponent<BoxCollider>().isTrigger = true;
		GameObject wingA = Kit.Obj("Door_A", door), wingB = Kit.Obj("Door_B", door);
		wingA.transform.localPosition = new Vector3(0, 1.5f, 0);
		wingA.transform.localRotation = Quaternion.Euler(-90, 0, 0);
		wingB.transform.localPosition = new Vector3(0, -1.5f, 0);
		wingB.transform.localRotation = Quaternion.Euler(90, 0, 0);
		fin.lights = new GameObject[8];
		int n = 0;
		foreach (string color in new[] { "red", "green", "blue", "silver" })
			foreach (string end in new[] { "up", "down" })
			{
				GameObject lamp = Kit.Obj("l_" + color + "_" + end, door);
				lamp.AddComponent<Renderer>();
				lamp.SetActive(false);
				fin.lights[n++] = lamp;
			}
		door.AddComponent<OnKeyDoorTrigger>();
		fin.door = door;
	}

	static void Trigger(string name, float x, float y, bool lasersOff)
	{
		GameObject trigger = Kit.At(Kit.Obj(name), x, y);
		BoxCollider box = trigger.AddComponent<BoxCollider>();
		box.size = new Vector3(2, 2, 1);
		box.isTrigger = true;
		trigger.AddComponent<GetTrigger>().lasersOffTrigger = lasersOff;
	}
}
