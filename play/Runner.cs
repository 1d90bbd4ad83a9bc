/*
 * Turns one text command into simulated player input, a timed run or a printout of scene state. Do
 * splits the line on spaces, hands the words and the trimmed line to Execute, and returns only the
 * log lines printed during that command; any exception becomes a single "Error:" line instead of
 * ending the run. Input commands first run the pending Start methods, then send a message to an
 * object found by path, and most finish with Host.Frame so the input's effects show at once.
 * PathOf rebuilds paths that contain spaces from the raw line, and Show prints one object's state.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>Runs the runner's commands: the person's input and the host's part of the engine.</summary>
public static class Runner
{
	/// <summary>Runs one command line and returns what it printed.</summary>
	public static string Do(string line)
	{
		// Log size before the command; skipping this many entries later returns only this
		// command's output.
		int from = Host.Log.Count;
		// RemoveEmptyEntries keeps repeated spaces from producing empty words; an empty line
		// leaves w empty, so w[0] throws and is reported as an Error line.
		string[] w = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		try { Execute(w, line.Trim()); }
		catch (Exception e) { Host.Print("Error: " + e.Message); }
		return string.Join("\n", Host.Log.Skip(from));
	}

	/// <summary>
	/// Invariant culture so "0.5" always uses a dot; N prints at most three decimals, so 0.12345
	/// gives "0.123" and 1 gives "1".
	/// </summary>
	static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
	static string N(float f) { return f.ToString("0.###", CultureInfo.InvariantCulture); }

	// The path is the rest of the line after the command word, less the trailing numbers some commands take.
	static string PathOf(string line, int trailing)
	{
		// Example: PathOf("drag Panel/btn a 3 -2", 2) takes "Panel/btn a 3 -2" here, and the loop
		// below cuts "-2" and then "3", leaving "Panel/btn a".
		string rest = line.Substring(line.IndexOf(' ') + 1).Trim();
		// When fewer words remain than trailing asks for, LastIndexOf gives -1, Substring throws,
		// and the command ends as an Error line.
		for (int i = 0; i < trailing; i++) rest = rest.Substring(0, rest.LastIndexOf(' ')).Trim();
		return rest;
	}

	static GameObject Find(string path)
	{
		GameObject go = GameObject.Find(path);
		// GameObject.Find matches only active objects, so a hidden target fails here with this
		// message.
		if (go == null) throw new ArgumentException("nothing active at " + path);
		return go;
	}

	// Commands that deliver a person's input: the engine runs every pending Start before them.
	static readonly string[] inputs = { "click", "press", "release", "drag", "type", "key", "stick", "touch", "leave" };

	static void Execute(string[] w, string line)
	{
		// Runs before the switch, so every input command sees objects that have already started.
		if (inputs.Contains(w[0])) Host.StartDue();
		switch (w[0])
		{
			case "load":
				// The first frame runs at once: a person sees, and clicks, a scene that has started.
				Application.LoadLevel(int.Parse(w[1]));
				Host.Frame();
				break;
			case "wait":
				Host.Run(F(w[1]));
				Host.Print("waited " + w[1] + " s (time " + Time.time.ToString("F2", CultureInfo.InvariantCulture) + ")");
				break;
			case "click":
			{
				GameObject go = Find(PathOf(line, 0));
				UICamera cam = NGUITools.FindInParents<UICamera>(go);
				// The click is refused when the object's layer is outside its UICamera's event
				// mask; layer 8 passes a mask of 1 << 8 = 256.
				if (cam != null && (cam.eventReceiverMask & (1 << go.layer)) == 0) { Host.Print("click on " + go.name + " not taken: its screen is hidden"); break; }
				Collider box = go.GetComponent<Collider>();
				if (box != null && !box.enabled) { Host.Print("click on " + go.name + " not taken: its collider is off"); break; }
				Host.Print("clicked " + go.name);
				// DontRequireReceiver: an object without OnClick still counts as clicked.
				go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
				Host.Frame();
				break;
			}
			case "press":
			case "release":
				// OnPress gets true for press and false for release.
				Find(PathOf(line, 0)).SendMessage("OnPress", w[0] == "press", SendMessageOptions.DontRequireReceiver);
				Host.Print(w[0] + "ed " + PathOf(line, 0));
				Host.Frame();
				break;
			case "drag":
				// The last two words give the drag delta as x and y.
				Find(PathOf(line, 2)).SendMessage("OnDrag", new Vector2(F(w[w.Length - 2]), F(w[w.Length - 1])), SendMessageOptions.DontRequireReceiver);
				Host.Print("dragged " + PathOf(line, 2));
				Host.Frame();
				break;
			case "type":
			{
				// The path ends at the object that holds the UIInput; the rest is the text.
				string rest = PathOf(line, 0);
				// Tries the whole rest first, then each shorter prefix that ends before a space;
				// for "Panel/input hello world" the first match is "Panel/input" if it holds a
				// UIInput, and the text is "hello world".
				for (int i = rest.Length; i > 0; i--)
				{
					if (i < rest.Length && rest[i] != ' ') continue;
					GameObject go = GameObject.Find(rest.Substring(0, i));
					if (go == null || go.GetComponent<UIInput>() == null) continue;
					string text = i < rest.Length ? rest.Substring(i + 1) : "";
					Host.Print("typed \"" + text + "\" into " + go.name);
					go.GetComponent<UIInput>().Submit(text);
					Host.Frame();
					return;
				}
				throw new ArgumentException("no input field in " + rest);
			}
			case "key":
			{
				// Key names parse case-insensitively; an unknown name throws and becomes an Error
				// line.
				KeyCode key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1], true);
				Host.SetKey(key, true);
				Host.Print("holding " + key + (w.Length > 2 ? " for " + w[2] + " s" : ""));
				// Held for the given seconds, or one frame; the frame after the release lets
				// scripts see the key go up.
				if (w.Length > 2) Host.Run(F(w[2])); else Host.Frame();
				Host.SetKey(key, false);
				Host.Frame();
				break;
			}
			case "stick":
			{
				// The HUD's joystick takes no touch while the game hides it (scouting).
				InGameGUI hud = UnityEngine.Object.FindObjectOfType<InGameGUI>();
				if (hud != null && !hud.analogJoy.gameObject.activeInHierarchy) { Host.Print("stick not taken: the joystick is hidden"); break; }
				EasyJoystick.Hold(new Vector2(F(w[1]), F(w[2])));
				Host.Print("stick at " + w[1] + " " + w[2]);
				// As with key: held for the optional time, then released with one more frame.
				if (w.Length > 3) Host.Run(F(w[3])); else Host.Frame();
				EasyJoystick.Release();
				Host.Frame();
				break;
			}
			case "touch":
			case "leave":
			{
				// The ship is whatever object carries the PlayerCollider tag.
				GameObject ship = GameObject.FindWithTag("PlayerCollider");
				if (ship == null) throw new ArgumentException("no ship in this scene");
				GameObject other = Find(PathOf(line, 0));
				Host.Print((w[0] == "touch" ? "ship touches " : "ship leaves ") + other.name);
				Host.Contact(ship, other, w[0] == "touch");
				Host.Frame();
				break;
			}
			case "screen":
				// Only stores the size; no frame runs.
				Host.ScreenWidth = int.Parse(w[1]);
				Host.ScreenHeight = int.Parse(w[2]);
				Host.Print("screen " + Screen.width + "x" + Screen.height);
				break;
			case "show":
				// GameObject.Find misses inactive objects, so the fallback matches the path
				// against Host.Live's objects by full transform path.
				Show(GameObject.Find(PathOf(line, 0)) ?? Host.Live().FirstOrDefault(g => g.transform.Path == PathOf(line, 0)), PathOf(line, 0));
				break;
			case "prefs":
				foreach (var kv in PlayerPrefs.All) Host.Print(kv.Key + " = " + Convert.ToString(kv.Value, CultureInfo.InvariantCulture));
				break;
			case "quit":
				PlayerPrefs.Save();
				Host.Print("bye");
				// Main's read loop checks this flag and stops.
				Host.QuitRequested = true;
				break;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
	}

	// A button's widgets are its children: their alpha shows it dimmed.
	static string WidgetAlpha(Transform t)
	{
		UISprite sprite = t.GetComponent<UISprite>();
		UILabel label = t.GetComponent<UILabel>();
		// A sprite's alpha wins over a label's when a child has both.
		return sprite != null ? " (alpha " + N(sprite.alpha) + ")" : label != null ? " (alpha " + N(label.alpha) + ")" : "";
	}

	static void Show(GameObject go, string path)
	{
		if (go == null) { Host.Print(path + ": not found"); return; }
		Vector3 p = go.transform.position;
		Host.Print(go.transform.Path + ": " + (go.activeInHierarchy ? "active" : "inactive") + ", tag " + go.tag + ", layer " + go.layer + ", at " + p + ", rotation " + go.transform.eulerAngles + ", scale " + go.transform.localScale);
		UILabel label = go.GetComponent<UILabel>();
		if (label != null) Host.Print("  text: " + label.text + "\n  label alpha " + N(label.alpha) + ", depth " + label.depth);
		UISprite sprite = go.GetComponent<UISprite>();
		if (sprite != null) Host.Print("  sprite alpha " + N(sprite.alpha) + ", depth " + sprite.depth);
		UIPanelAlpha panel = go.GetComponent<UIPanelAlpha>();
		if (panel != null) Host.Print("  panel alpha " + N(panel.alpha));
		Camera cam = go.GetComponent<Camera>();
		if (cam != null) Host.Print("  camera " + (cam.orthographic ? "orthographic, size " + N(cam.orthographicSize) : "perspective, field of view " + N(cam.fieldOfView)) + ", culling mask " + cam.cullingMask);
		UICamera uiCam = go.GetComponent<UICamera>();
		if (uiCam != null) Host.Print("  click mask " + (int)uiCam.eventReceiverMask);
		UIRoot root = go.GetComponent<UIRoot>();
		if (root != null) Host.Print("  manual height " + root.manualHeight);
		Renderer renderer = go.GetComponent<Renderer>();
		if (renderer != null) Host.Print("  colour " + renderer.material.color);
		Rigidbody body = go.GetComponent<Rigidbody>();
		if (body != null) Host.Print("  velocity " + body.velocity);
		if (go.GetComponent<Player>() != null) Host.Print("  ship state " + Player.state + ", shield " + Player.shield);
		// Lists components other than Transform, leaving out disabled behaviours and disabled
		// colliders.
		Host.Print("  components: " + string.Join(", ", go.GetComponents<Component>()
			.Where(c => !(c is Transform) && (!(c is Behaviour) || ((Behaviour)c).enabled) && (!(c is Collider) || ((Collider)c).enabled)).Select(c => c.GetType().Name)));
		// Children turned off themselves are marked "(off)".
		string kids = string.Join(", ", go.transform.Cast<Transform>().Select(t => t.gameObject.name + (t.gameObject.activeSelf ? "" : " (off)") + WidgetAlpha(t)));
		if (kids.Length > 0) Host.Print("  children: " + kids);
	}
}
