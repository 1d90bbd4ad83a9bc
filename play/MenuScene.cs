// Scene 0 "_Menu" (also loaded on top of a paused level): _PRELOAD with the settings, sound, language
// and achievement texts; the 3D menu whose MenuSwitcher shows one of five screens, each on its own
// layer so that the camera's masks decide which screen is seen and takes clicks; the menu ship.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class MenuScene
{
	// One layer per screen, in MenuSwitcher.MENU_STATE order.
	public const int MainLayer = 9, LevelsLayer = 10, OptionsLayer = 11, AchievementsLayer = 12, ShopLayer = 13;
	public const string Switcher = "3D Menu/Camera/Anchor/MenuSwitcher";

	public static void Build()
	{
		HashSet<GameObject> before = new HashSet<GameObject>(Roots());

		GameObject preload = Kit.Obj("_PRELOAD", null, "PRELOAD");
		preload.AddComponent<PlayerPrefsManager>();
		Preload preloadScript = preload.AddComponent<Preload>();
		// SoundEngine takes its three sources in order: sound, music, engine.
		for (int i = 0; i < 3; i++) preload.AddComponent<AudioSource>();
		SoundEngine sound = preload.AddComponent<SoundEngine>();
		sound.sounds = new AudioClip[15];
		for (int i = 0; i < sound.sounds.Length; i++) sound.sounds[i] = new AudioClip { name = "sound_" + i, length = 1f };
		sound.music_theme = new AudioClip[] { new AudioClip { name = "menu_theme_0", length = 120f }, new AudioClip { name = "menu_theme_1", length = 120f } };
		NLocalization localization = preload.AddComponent<NLocalization>();
		preload.AddComponent<AchieveMenu>();

		GameObject menu = Kit.Obj("3D Menu");
		MainMenu mainMenu = menu.AddComponent<MainMenu>();
		menu.AddComponent<MenuButtons>();
		GameObject cameraObj = Kit.Obj("Camera", menu);
		Camera camera = cameraObj.AddComponent<Camera>();
		cameraObj.AddComponent<UICamera>();
		cameraObj.AddComponent<OverwriteCamFOV>();
		GameObject anchor = Kit.Obj("Anchor", cameraObj);

		GameObject switcherObj = Kit.Obj("MenuSwitcher", anchor, "MenuSwitcher");
		switcherObj.AddComponent<Animation>();
		MenuSwitcher switcher = switcherObj.AddComponent<MenuSwitcher>();
		switcher.cameraLayer = camera;
		switcher.layerMainMenu = 1 << MainLayer;
		switcher.layerChooseLevel = 1 << LevelsLayer;
		switcher.layerOptions = 1 << OptionsLayer;
		switcher.layerAchievements = 1 << AchievementsLayer;
		switcher.layerShop = 1 << ShopLayer;

		GameObject main = Kit.Obj("MainMenu", switcherObj, "Untagged", MainLayer);
		GameObject levels = Kit.Obj("Levels", switcherObj, "Untagged", LevelsLayer);
		GameObject options = Kit.Obj("Options", switcherObj, "Untagged", OptionsLayer);
		GameObject achievements = Kit.Obj("Achievements", switcherObj, "Untagged", AchievementsLayer);
		GameObject shop = Kit.Obj("Shop", switcherObj, "Untagged", ShopLayer);
		switcher.menuStates = new GameObject[] { main, levels, options, achievements, shop };

		BuildMain(main, preload, preloadScript, localization, switcher);
		BuildLevels(levels);
		BuildOptions(options);
		BuildAchievements(achievements);
		shop.AddComponent<InGameShop>();
		Back(shop);

		GameObject ship = Kit.Obj("MenuShip");
		ship.AddComponent<MenuShip>();
		Kit.Obj("silver_ship", ship);
		Kit.Obj("golden_ship", ship).SetActive(false);

		MenuOnline.Build();

		// What this load added besides the menu itself goes when a paused level resumes.
		mainMenu.menuObjects = Roots().Where(g => !before.Contains(g) && g != menu).ToArray();
	}

	static IEnumerable<GameObject> Roots()
	{
		return Host.Live().Where(g => g.transform.parent == null);
	}

	static UILabel Text(string name, GameObject parent, string key)
	{
		UILabel label = Kit.Label(name, parent);
		label.gameObject.AddComponent<SL_NGUILabel>().localizedKey = key;
		return label;
	}

	static GameObject Button(string name, GameObject screen, string function)
	{
		return Kit.Button(name, screen, Switcher, function, screen.layer);
	}

	static void Back(GameObject screen)
	{
		Text("Label", Button("btn_back", screen, "Back"), "Menu.Back");
	}

	// The main screen: the screen buttons, credits, the name field and the language window.
	static void BuildMain(GameObject main, GameObject preload, Preload preloadScript, NLocalization localization, MenuSwitcher switcher)
	{
		int layer = main.layer;
		GameObject buttons = Kit.Obj("Buttons", main, "Untagged", layer);
		Text("Label", Button("btn_play", buttons, "Play"), "Menu.Play");
		Text("Label", Button("btn_options", buttons, "Options"), "Menu.Options");
		Text("Label", Button("btn_shop", buttons, "GameShop"), "Menu.Shop");
		Button("btn_achievements", buttons, "Achievements");
		Button("btn_levels", buttons, "ChangeLevel");
		Button("btn_leaderboards", buttons, "Leaderboards");
		Button("btn_crown", buttons, "Crown");
		Button("btn_giftiz", buttons, "GifTiz");
		Button("btn_quit", buttons, "Quit");
		Kit.Button("btn_language", buttons, "_PRELOAD", "LocalizationWindow", layer);

		// Credits swaps the buttons for the credits text and back.
		Button("btn_credits", main, "Credits");
		GameObject credits = Kit.Label("Credits", main, "Credits").gameObject;
		credits.AddComponent<FixUILabel>();
		credits.SetActive(false);
		switcher.objHideOnCredits = new GameObject[] { buttons, credits };

		GameObject nameField = Kit.Obj("NameInput", main, "Untagged", layer);
		nameField.AddComponent<BoxCollider>();
		UIInput input = nameField.AddComponent<UIInput>();
		input.label = Text("Label", nameField, "Menu.EnterName");
		input.eventReceiver = preload;
		input.functionName = "SetPlayerName";
		preloadScript.inputPanel = input;

		// NLocalization closes the window at start; its buttons send the language's index.
		GameObject window = Kit.Obj("LanguageWindow", main, "Untagged", layer);
		string[] languages = { "en", "ru", "uk", "de", "en-PH" };
		for (int i = 0; i < languages.Length; i++)
			Kit.IntButton("lang_" + languages[i], window, preload, "ChangeLanguage", i, layer);
		localization.localizationWindow = window;
	}

	// Level select: the 21 level buttons (named by their scene index, each with its lock), the tip
	// line and the loading screen.
	static void BuildLevels(GameObject levels)
	{
		int layer = levels.layer;
		LevelsManager manager = levels.AddComponent<LevelsManager>();
		for (int i = 1; i <= 21; i++)
		{
			GameObject button = Kit.Obj(i.ToString(), levels, "Untagged", layer);
			button.AddComponent<BoxCollider>();
			button.AddComponent<NLevelUnlock>();
			Kit.Label("Label", button, i.ToString());
			Kit.Obj("locked", button, "Untagged", layer).AddComponent<UISprite>();
		}
		Kit.Label("tips_label", levels).gameObject.AddComponent<NTips>();
		manager.loadingScreen = Kit.Label("Loading", levels, "Loading...").gameObject;
		manager.loadingScreen.SetActive(false);
		Back(levels);
	}

	// Options: the three difficulty buttons, the check boxes (power save and bloom are a radio
	// pair, and both set the frame rate) and Back.
	static void BuildOptions(GameObject options)
	{
		int layer = options.layer;
		foreach (string name in new[] { "btn_easy", "btn_normal", "btn_hard" })
		{
			GameObject button = Kit.Obj(name, options, "OptionsButton", layer);
			button.AddComponent<BoxCollider>();
			button.AddComponent<NDifficultyBtn>();
			Kit.Obj("Background", button, "Untagged", layer).AddComponent<UISprite>();
			Kit.Label("Label", button, name.Substring(4).ToUpper());
		}

		NCheckBox powerSave = CheckBox("chk_power_save", options, "powerSave_enabled");
		NCheckBox bloom = CheckBox("chk_bloom", options, "bloom");
		powerSave.radioButton = bloom.radioButton = true;
		powerSave.radioButtonTr = bloom.transform;
		bloom.radioButtonTr = powerSave.transform;
		powerSave.gameObject.AddComponent<NButtonFPS>();
		bloom.gameObject.AddComponent<NButtonFPS>();
		CheckBox("chk_lefty", options, "lefty");
		CheckBox("chk_storymode", options, "storymode");
		Back(options);
	}

	public static NCheckBox CheckBox(string name, GameObject screen, string prefKey)
	{
		GameObject box = Kit.Obj(name, screen, "Untagged", screen.layer);
		box.AddComponent<BoxCollider>();
		NCheckBox check = box.AddComponent<NCheckBox>();
		check.prefKey = prefKey;
		Kit.Obj("Checkmark", box, "Untagged", screen.layer).AddComponent<UISprite>();
		return check;
	}

	// The 36 achievement entries, named by their number: name, description, the lock and the badge.
	static void BuildAchievements(GameObject achievements)
	{
		int layer = achievements.layer;
		Kit.Obj("Background", achievements, "Untagged", layer).AddComponent<UISprite>().gameObject.AddComponent<FixUISprite>();
		for (int i = 1; i <= 36; i++)
		{
			GameObject entry = Kit.Obj(i.ToString(), achievements, "Untagged", layer);
			entry.AddComponent<NAchievement>();
			Kit.Label("name", entry);
			Kit.Label("description", entry);
			Kit.Obj("locked", entry, "Untagged", layer).AddComponent<UISprite>();
			GameObject badge = Kit.Obj("get", entry, "Untagged", layer);
			badge.AddComponent<UISprite>();
			badge.SetActive(false);
		}
		Back(achievements);
	}
}
