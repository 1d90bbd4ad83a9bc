// Scene 22: the intro. The ship's tween events carry the callbacks the cutscene waits for (CP_1 ->
// ShowText, CP_2 -> RoomSpeech, LookDown -> NextCheckPoint); four balloons (Prophet, king, guard,
// VRX815) with their labels, alpha panels and talking marks; the skip button that appears after 10 s.
using UnityEngine;

public static class IntroScene
{
	/// <summary>
	/// Layer of every GUI object built here; the GUI camera's event mask takes clicks only from
	/// this layer.
	/// </summary>
	public const int GuiLayer = 8;

	public static void Build()
	{
		GameObject levelLogic = Kit.Obj("LevelLogic", null);
		// In this scene the level-logic object carries only the sound parts.
		SoundParts(levelLogic);

		GameObject intro = Kit.Obj("Intro", null);
		IntroAnimation anime = intro.AddComponent<IntroAnimation>();

		GameObject ship = Kit.At(Kit.Obj("Ship", null), -8, 0);
		// name, seconds, oncomplete
		string[,] tweens = {
			{ "CP_1", "3", "ShowText" }, { "LookLeft", "0.5", "" }, { "LookUp", "0.5", "" }, { "LookRight", "0.5", "" },
			{ "LookUpAgain", "0.5", "" }, { "CP_2", "2", "RoomSpeech" }, { "LookDown", "1", "NextCheckPoint" },
			{ "CP_3", "2", "" }, { "LookUpLast", "0.5", "" }, { "CP_2_again", "2", "" } };
		// Each row adds one iTweenEvent to the ship, in table order; the seconds column is parsed
		// with the invariant culture so that "0.5" reads as half a second under any locale, and
		// every row's callback goes to the intro object, with an empty string meaning no callback.
		for (int i = 0; i < tweens.GetLength(0); i++)
			Tween(ship, tweens[i, 0], float.Parse(tweens[i, 1], System.Globalization.CultureInfo.InvariantCulture), tweens[i, 2], intro);
		GameObject particles = Kit.Obj("Engine Particles", ship);
		particles.AddComponent<ParticleSystem>();

		GameObject guards = Kit.At(Kit.Obj("Guards", null), 6, 0);
		// The guards and the teleport start hidden; both are handed to IntroAnimation at the end
		// of Build.
		guards.SetActive(false);
		GameObject teleport = Kit.At(Kit.Obj("Teleport", null), 0, 2);
		teleport.SetActive(false);

		GameObject cam = Kit.Obj("_GUI (2D)", null, "Untagged", GuiLayer);
		cam.AddComponent<Camera>().orthographic = true;
		// 1 << 8 is 256, the mask of layer 8 alone.
		cam.AddComponent<UICamera>().eventReceiverMask = 1 << GuiLayer;
		GameObject anchor = Kit.Obj("Anchor", cam, "Untagged", GuiLayer);

		string[] speakers = { "Prophet", "King", "Guard", "VRX815" };
		anime.balloonText = new UILabel[4];
		anime.balloonAlphas = new UIPanelAlpha[4];
		anime.talkingObjects = new GameObject[4];
		// Each pass fills the same index of all three arrays, so index 0 holds the Prophet's
		// label, alpha panel and talking mark, and index 3 holds VRX815's.
		for (int i = 0; i < 4; i++)
		{
			GameObject balloon = Kit.Obj(speakers[i] + " Balloon", anchor, "Untagged", GuiLayer);
			anime.balloonAlphas[i] = balloon.AddComponent<UIPanelAlpha>();
			Kit.Obj("Background", balloon, "Untagged", GuiLayer).AddComponent<UISprite>();
			UILabel label = Kit.Label("Label", balloon);
			label.transform.localScale = new Vector3(20, 20, 1);
			label.gameObject.AddComponent<IntroFontChange>();
			anime.balloonText[i] = label;
			balloon.SetActive(false);
			GameObject talking = Kit.Obj(speakers[i] + " Talking", anchor, "Untagged", GuiLayer);
			talking.SetActive(false);
			anime.talkingObjects[i] = talking;
		}
		// Must come after the loop, because Parts finds the balloons by the names the loop gave
		// them.
		anime.playerBalloon = Parts(anchor, "Prophet Balloon");
		anime.kingBalloon = Parts(anchor, "King Balloon");

		// The button sends SkipMovie to the object at path "Intro"; it carries its own tween of
		// that name and starts hidden.
		GameObject skip = Kit.Button("btn_skip", anchor, "Intro", "SkipMovie", GuiLayer);
		Kit.Label("Label", skip, "SKIP");
		Tween(skip, "SkipMovie", 0.5f, "", null);
		skip.SetActive(false);

		anime.animationObjects = new GameObject[] { ship, guards };
		anime.engineParticles = particles;
		anime.skipButton = skip;
		anime.teleportAnime = teleport;
	}

	/// <summary>The last-level object: SoundEngine with its sound, music and engine sources.</summary>
	public static void SoundParts(GameObject go)
	{
		// The three sources are added before SoundEngine, in the same order as the other builders
		// use.
		for (int i = 0; i < 3; i++) go.AddComponent<AudioSource>();
		SoundEngine sound = go.AddComponent<SoundEngine>();
		sound.sounds = new AudioClip[15];
		for (int i = 0; i < sound.sounds.Length; i++) sound.sounds[i] = new AudioClip { name = "sound_" + i, length = 1f };
		sound.music_theme = new AudioClip[] { new AudioClip { name = "music_0", length = 120f }, new AudioClip { name = "music_1", length = 120f } };
	}

	public static iTweenEvent Tween(GameObject go, string name, float seconds, string oncomplete, GameObject target)
	{
		iTweenEvent tween = go.AddComponent<iTweenEvent>();
		tween.tweenName = name;
		tween.duration = seconds;
		tween.oncomplete = oncomplete;
		// A null target, as the skip button passes, leaves the callback without a target object.
		tween.oncompletetarget = target;
		return tween;
	}

	// Root, background and label of a balloon, as IntroAnimation lays them out.
	static Transform[] Parts(GameObject anchor, string balloon)
	{
		Transform root = anchor.transform.Find(balloon);
		// An unknown balloon name leaves root null, so this line throws.
		return new Transform[] { root, root.Find("Background"), root.Find("Label") };
	}
}
