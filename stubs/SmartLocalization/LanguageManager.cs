// Stand-in for SmartLocalization's LanguageManager: the one language manager (kept on its own object
// through scene loads), the loaded language's texts read from Resources/Localization/<code>.txt
// (`key=value` lines), and the event raised on every language change.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace SmartLocalization
{
	public class LanguageManager : MonoBehaviour
	{
		static LanguageManager instance;
		readonly Dictionary<string, string> texts = new Dictionary<string, string>();

		public event Action<LanguageManager> OnChangeLanguage;
		public string LoadedLanguage { get; private set; }
		public SmartCultureInfo CurrentlyLoadedCulture { get; private set; }

		// Host.Reset marks the objects dropped but not their components, so the object is asked.
		public static bool HasInstance { get { return instance != null && instance.gameObject != null; } }

		public static LanguageManager Instance
		{
			get
			{
				if (!HasInstance)
				{
					GameObject go = new GameObject("LanguageManager");
					DontDestroyOnLoad(go);
					instance = go.AddComponent<LanguageManager>();
					instance.Load("en");
				}
				return instance;
			}
		}

		static string DataFile(string code)
		{
			return Path.Combine(AppContext.BaseDirectory, "Resources", "Localization", code + ".txt");
		}

		void Load(string code)
		{
			texts.Clear();
			foreach (string line in File.ReadAllLines(DataFile(code)))
			{
				int eq = line.IndexOf('=');
				if (eq > 0) texts[line.Substring(0, eq)] = line.Substring(eq + 1);
			}
			LoadedLanguage = code;
			CurrentlyLoadedCulture = new SmartCultureInfo { languageCode = code };
		}

		public void ChangeLanguage(string code)
		{
			if (string.IsNullOrEmpty(code) || !File.Exists(DataFile(code)))
			{
				Host.Print("LanguageManager: no language " + code);
				return;
			}
			Load(code);
			Host.Print("LanguageManager: language " + code);
			if (OnChangeLanguage != null) OnChangeLanguage(this);
		}

		public string GetTextValue(string key)
		{
			string text;
			if (texts.TryGetValue(key, out text)) return text;
			Host.Print("LanguageManager: no text " + key + " in " + LoadedLanguage);
			return null;
		}
	}
}
