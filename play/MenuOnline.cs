// The online parts of the menu and the chambers, wired as the scenes' inspector would: the server
// config object (kept across scenes, with the language monitor), the news panel, Everyplay, the shop's
// two promo-code windows (Parse and Batch), Unity Ads, the promo list parser (a developer tool,
// on only when its input list exists), and in the chambers Everyplay's recorder and the ad timer.
using System;
using System.IO;
using System.Linq;
using Batch;
using UnityEngine;

public static class MenuOnline
{
	public static void Build()
	{
		// One object made by the first menu load; a later load's copy removes itself (ServerConfig).
		GameObject config = Kit.Obj("ServerConfig");
		config.AddComponent<ServerConfig>();
		config.AddComponent<NLocExtention>();

		Kit.Obj("UnityADS").AddComponent<NUnityADS>();

		// The developer's promo list parser: switched on, with its output written, when its input list
		// (a Windows path; here a file of that name in the working folder) exists.
		GameObject parser = Kit.Obj("NPC Parser");
		parser.SetActive(false);
		NPC_Parser npcParser = parser.AddComponent<NPC_Parser>();
		string list = Directory.EnumerateFiles(Environment.CurrentDirectory).FirstOrDefault(f => f.EndsWith(@"\NPC Parser\input.txt"));
		if (list != null)
		{
			npcParser.codesAmount = File.ReadAllText(list).Split(new[] { "objectId': u'" }, StringSplitOptions.None).Length - 1;
			npcParser.writeToFile = true;
			parser.SetActive(true);
		}

		MenuSwitcher switcher = UnityEngine.Object.FindObjectOfType<MenuSwitcher>();
		BuildNews(switcher.menuStates[(int)MenuSwitcher.MENU_STATE.MAIN_MENU]);
		BuildEveryplay(switcher.menuStates[(int)MenuSwitcher.MENU_STATE.MAIN_MENU], switcher.menuStates[(int)MenuSwitcher.MENU_STATE.OPTIONS]);
		BuildPromo(UnityEngine.Object.FindObjectOfType<InGameShop>().gameObject);
	}

	public static void BuildChamber()
	{
		Kit.Obj("EveryplayInGame").AddComponent<NEveryPlayInGame>();
		Kit.Obj("ADSwitcher").AddComponent<ADSwitcher>();
	}

	static string PathOf(GameObject go)
	{
		return go.transform.Path;
	}

	// RallaDorSays with its Content (hidden until the news button opens it) and the button with its
	// notification dot beside it.
	static void BuildNews(GameObject screen)
	{
		int layer = screen.layer;
		GameObject rallador = Kit.Obj("News", screen, "Untagged", layer);
		rallador.AddComponent<RallaDorSays>();
		GameObject content = Kit.Obj("Content", rallador, "Untagged", layer);
		content.AddComponent<RallaDorSaysContent>();
		Kit.Label("lbl_greeting", content);
		Kit.Label("lbl_content", content);
		Kit.Button("btn_link", content, PathOf(rallador), "OnLinkButton", layer);
		Kit.Button("btn_contact", content, PathOf(rallador), "ContactButton", layer);
		content.SetActive(false);

		GameObject button = Kit.Button("btn_rallador", screen, PathOf(rallador), "OnButton", layer);
		Kit.Obj("news", button, "Untagged", layer).SetActive(false);
	}

	// NEveryPlay on the options screen with its window (stop-on-crash box, close button) and the
	// replays check box; the replays button (shown by the settings) on the main screen.
	static void BuildEveryplay(GameObject main, GameObject options)
	{
		int layer = options.layer;
		GameObject everyplay = Kit.Obj("Everyplay", options, "Untagged", layer);
		NEveryPlay script = everyplay.AddComponent<NEveryPlay>();

		GameObject replays = MenuScene.CheckBox("chk_replays", options, "everyplay").gameObject;
		CustomGUIButton check = replays.AddComponent<CustomGUIButton>();
		check.pathToObject = PathOf(everyplay);
		check.functionName = "CheckIfRecording";

		script.everyplayWindow = Kit.Obj("EveryplayWindow", options, "Untagged", layer);
		GameObject stop = MenuScene.CheckBox("chk_stop_on_crash", script.everyplayWindow, "stop_on_crash").gameObject;
		CustomGUIButton toggle = stop.AddComponent<CustomGUIButton>();
		toggle.pathToObject = PathOf(everyplay);
		toggle.functionName = "OnCheckBoxClick";
		Kit.Button("btn_close", script.everyplayWindow, PathOf(everyplay), "CloseWindow", layer);
		script.everyplayWindow.SetActive(false);

		script.btn_everyplay = Kit.Button("btn_everyplay", main, PathOf(everyplay), "OpenEveryplay", main.layer);
		script.btn_everyplay.SetActive(false);
	}

	// The shop's redeem windows: NPC_Manager (Parse codes) as the shop's child, NBatch with its plug-in.
	static void BuildPromo(GameObject shop)
	{
		int layer = shop.layer;
		GameObject npc = Kit.Obj("NPC_Manager", shop, "Untagged", layer);
		NPC_Manager manager = npc.AddComponent<NPC_Manager>();
		manager.unlock = "";
		manager.codeToCheck = "";
		manager.comment = "";
		manager.input_promo = Kit.Obj("input_promo", shop, "Untagged", layer).AddComponent<UIInput>();
		manager.lbl_promo = Kit.Label("lbl_promo", shop);
		Kit.Button("btn_redeem_promo", shop, PathOf(npc), "RedeemCode", layer);
		// The inspector's code generator: GAME_PROMO_GENERATE="AMOUNT UNLOCK" makes that many codes at
		// the first menu load of a run, then lists every code.
		string generate = Host.Env("GAME_PROMO_GENERATE", null);
		if (generate != null && !ServerConfig.GAME_STARTED)
		{
			string[] words = generate.Split(' ');
			manager.amountOfCodesToGenerate = int.Parse(words[0]);
			manager.unlock = words.Length > 1 ? words[1] : "";
			manager.generateCodes = manager.getPromocodes = true;
		}

		GameObject batch = Kit.Obj("Batch", shop, "Untagged", layer);
		NBatch nbatch = batch.AddComponent<NBatch>();
		nbatch.BatchPlugin = batch.AddComponent<BatchPlugin>();
		nbatch.shop = shop;
		nbatch.promoInput = Kit.Obj("input_batch", shop, "Untagged", layer).AddComponent<UIInput>();
		nbatch.dynamicLabel = Kit.Label("lbl_batch", shop);
		GameObject notification = Kit.Obj("BatchNotification", shop, "Untagged", layer);
		notification.AddComponent<Animation>();
		notification.SetActive(false);
		nbatch.notificationWindow = notification.transform;
		Kit.Button("btn_redeem_batch", shop, PathOf(batch), "RedeemCode", layer);
	}
}
