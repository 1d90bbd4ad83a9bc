// Scene 23: the outro. The ship's tween events carry the callbacks (CP_4 -> TalkToSuperComp, RotToSC ->
// TalkToSCafterRot); 25 balloons whose labels SuperComp's EilosEngine keeps on the outro lines; the
// info panel with its typed label; the RIP trigger the ship reaches at the end of CP_5; the
// explosion, the TV ending and the skip button.
using UnityEngine;

public static class OutroScene
{
	public const int GuiLayer = 8;

	public static void Build()
	{
		// ShowStaticTV stops the second source here: the music.
		IntroScene.SoundParts(Kit.Obj("LevelLogic", null));

		GameObject outro = Kit.Obj("Outro", null);
		OutroAnime anime = outro.AddComponent<OutroAnime>();
		// The intro adds its own language monitor when the menu's is missing; the outro needs one too.
		if (!ServerConfig.GAME_STARTED)
			outro.AddComponent<NLocExtention>();

		GameObject ship = Kit.At(Kit.Obj("Ship", null), -8, 0);
		string[] tweens = { "CP_1", "LookUp", "MoveDown", "CP_2", "LookLeft", "CP_3", "LookLeftAgain", "CP_4", "RotToSC", "RotToRIP", "CP_5" };
		GameObject rip = Kit.At(Kit.Obj("RIP", null), 10, -2);
		foreach (string tween in tweens)
			IntroScene.Tween(ship, tween, tween.StartsWith("CP") ? 2f : 0.5f,
				tween == "CP_4" ? "TalkToSuperComp" : tween == "RotToSC" ? "TalkToSCafterRot" : tween == "CP_5" ? "Reached" : "",
				tween == "CP_5" ? rip : outro);
		ship.AddComponent<PlayerAI>();
		GameObject res = Kit.Obj("Res", ship);
		foreach (string segment in new[] { "top_res", "mid_res", "bot_res" })
			Kit.Obj(segment, res).AddComponent<Renderer>();
		GameObject shipCollider = Kit.Obj("PlayerCollider", ship, "PlayerCollider");
		shipCollider.AddComponent<BoxCollider>();
		GameObject particles = Kit.Obj("Engine Particles", ship);
		particles.AddComponent<ParticleSystem>();

		rip.AddComponent<BoxCollider>().isTrigger = true;
		rip.AddComponent<GetTrigger>().ripTrigger = true;
		rip.AddComponent<Arrival>().ship = shipCollider;

		GameObject explosion = Kit.Obj("Explosion");
		explosion.AddComponent<ParticleSystem>();
		Host.RegisterPrefab("Prefabs/Explosion", explosion);

		GameObject teleport = Kit.At(Kit.Obj("Teleport", null), -8, 0);
		teleport.SetActive(false);

		GameObject superComp = Kit.At(Kit.Obj("SuperComp", null), 8, 2);
		EilosEngine eilos = superComp.AddComponent<EilosEngine>();
		GameObject effect = Kit.Obj("SuperComp Effect", superComp);
		effect.SetActive(false);
		eilos.superCompEffect = effect;

		GameObject camera2D = Kit.Obj("Camera 2D", null);
		camera2D.AddComponent<Camera>().orthographic = true;
		IntroScene.Tween(camera2D, "Camera Shaking", 1f, "", null);

		GameObject gui = Kit.Obj("_GUI (2D)", null, "Untagged", GuiLayer);
		gui.AddComponent<Camera>().orthographic = true;
		gui.AddComponent<UICamera>().eventReceiverMask = 1 << GuiLayer;
		// The typewriter plays its talk sound from its label's grandparent.
		GameObject anchor = Kit.Obj("Anchor", gui, "Untagged", GuiLayer);
		anchor.AddComponent<AudioSource>().clip = new AudioClip { name = "talk", length = 0.05f };

		// Balloon panels of the two speakers (kept clear) and the info panel the outro fades.
		anime.balloonAlphas = new UIPanelAlpha[3];
		string[] panels = { "Panel Prophet", "Panel SuperComp", "Panel INFO" };
		for (int i = 0; i < panels.Length; i++)
			anime.balloonAlphas[i] = Kit.Obj(panels[i], anchor, "Untagged", GuiLayer).AddComponent<UIPanelAlpha>();
		UILabel info = Kit.Label("lbl_info", anime.balloonAlphas[2].gameObject);
		anime.infoLabel = info;
		anime.infoTextObject = info.gameObject;

		anime.BALLOONS = new GameObject[25];
		eilos.outroLabels = new UILabel[25];
		GameObject balloons = Kit.Obj("Balloons", anchor, "Untagged", GuiLayer);
		for (int i = 0; i < 25; i++)
		{
			GameObject balloon = Kit.Obj("Balloon " + (i + 1), balloons, "Untagged", GuiLayer);
			balloon.AddComponent<Renderer>();
			eilos.outroLabels[i] = Kit.Label("Label", balloon);
			balloon.SetActive(false);
			anime.BALLOONS[i] = balloon;
		}
		anime.talkingObjects = new GameObject[2];
		string[] speakers = { "Prophet Talking", "SuperComp Talking" };
		for (int i = 0; i < 2; i++)
		{
			anime.talkingObjects[i] = Kit.Obj(speakers[i], anchor, "Untagged", GuiLayer);
			anime.talkingObjects[i].SetActive(false);
		}

		GameObject skip = Kit.Button("btn_skip", anchor, "Outro", "SkipMovie", GuiLayer);
		Kit.Label("Label", skip, "SKIP");
		IntroScene.Tween(skip, "SkipMovie", 0.5f, "", null);
		skip.SetActive(false);

		GameObject tv = Kit.Obj("TV Ending", anchor, "Untagged", GuiLayer);
		tv.SetActive(false);

		anime.animationObjects = new GameObject[] { ship };
		anime.engineParticles = particles;
		anime.skipButton = skip;
		anime.teleportAnime = teleport;
		anime.camera2D = camera2D;
		anime.explosionPrefab = explosion.transform;
		anime.tvEnding = tv;
		anime.eilosEngine = eilos;
	}
}

/// <summary>The host's part at the end of a tween that carries the ship into a trigger (the tween
/// stand-in moves nothing): the ship's collider meets this object's, as `touch` delivers it.</summary>
public class Arrival : MonoBehaviour
{
	public GameObject ship;

	void Reached() { Host.Contact(ship, gameObject, true); }
}
