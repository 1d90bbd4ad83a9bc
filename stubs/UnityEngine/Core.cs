// Stand-in for the Unity engine's object model: objects, components, messages, the frame loop with
// coroutines and simulated time, scene loading, and the Host class through which the runner plays
// the engine's part. Only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string objName = "";
		internal bool destroyed;

		public virtual string name { get { return objName; } set { objName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed, bNull = ReferenceEquals(b, null) || b.destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object o) { Destroy(o, 0); }
		/// <summary>
		/// Outside a frame, a zero-delay Destroy acts at once here. Unity always holds destruction
		/// until after the current Update loop. Inside a frame this stub also waits, destroying
		/// near the frame's end.
		/// </summary>
		public static void Destroy(Object o, float t) { if (!ReferenceEquals(o, null)) Host.DestroyLater(o, t); }
		public static void DestroyImmediate(Object o) { if (!ReferenceEquals(o, null)) Host.DestroyNow(o); }
		public static void DontDestroyOnLoad(Object o) { Host.KeepOnLoad(o); }

		public static T Instantiate<T>(T original) where T : Object { return (T)Host.Clone(original); }
		public static Object Instantiate(Object original) { return Host.Clone(original); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object o = Host.Clone(original);
			Transform t = o is GameObject ? ((GameObject)o).transform : ((Component)o).transform;
			t.position = position;
			t.rotation = rotation;
			return o;
		}

		public static T[] FindObjectsOfType<T>() where T : Object { return FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }
		public static Object[] FindObjectsOfType(Type type)
		{
			if (type == typeof(GameObject)) return Host.Live().Where(g => g.activeInHierarchy).ToArray();
			return Host.Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c)).ToArray();
		}
		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool awoken, keep, prefab;
		bool selfActive = true;
		public string tag = "Untagged";
		public int layer;
		public bool isStatic;
		public readonly Transform transform;

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Host.Created(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return selfActive; } }
		public bool activeInHierarchy { get { return !destroyed && selfActive && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public bool active { get { return activeSelf; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			if (selfActive == value) return;
			bool was = activeInHierarchy;
			selfActive = value;
			if (was != activeInHierarchy) Host.ActivationChanged(this, activeInHierarchy);
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c)); }
		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
		public T GetComponentInChildren<T>()
		{
			foreach (GameObject g in transform.Subtree()) { if (!g.activeInHierarchy) continue; T c = g.GetComponent<T>(); if (c != null) return c; }
			return default(T);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (req.Type0 != null && GetComponent(req.Type0) == null) AddComponent(req.Type0);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Host.ComponentAdded(c);
			return c;
		}

		public void SendMessage(string method) { Host.Send(this, method, null, false, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, object value) { Host.Send(this, method, value, true, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string method, SendMessageOptions options) { Host.Send(this, method, null, false, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { Host.Send(this, method, value, true, options); }

		public static GameObject Find(string path)
		{
			string[] parts = path.Trim('/').Split('/');
			foreach (GameObject g in Host.Live())
			{
				if (g.name != parts[0] || !g.activeInHierarchy) continue;
				Transform t = parts.Length == 1 ? g.transform : g.transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
			}
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.Live().Where(g => g.tag == tag && g.activeInHierarchy).ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public void SendMessage(string method) { gameObject.SendMessage(method); }
		public void SendMessage(string method, object value) { gameObject.SendMessage(method, value); }
		public void SendMessage(string method, SendMessageOptions options) { gameObject.SendMessage(method, options); }
		public void SendMessage(string method, object value, SendMessageOptions options) { gameObject.SendMessage(method, value, options); }
		internal virtual bool Runs { get { return false; } }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;
		internal bool started;
		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value) return;
				isEnabled = value;
				if (gameObject.activeInHierarchy && gameObject.awoken && !destroyed) Host.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
		internal override bool Runs { get { return isEnabled && !destroyed && gameObject.activeInHierarchy; } }
	}

	public sealed class Coroutine
	{
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal MonoBehaviour owner;
		internal string methodName;
		internal object waitFor;
		internal float resumeAt;
		internal bool endOfFrame, done;
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal readonly List<KeyValuePair<string, float>> invokes = new List<KeyValuePair<string, float>>();

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string method) { return StartCoroutine(method, null); }
		public Coroutine StartCoroutine(string method, object value)
		{
			MethodInfo m = Host.FindMethod(GetType(), method);
			object[] args = m.GetParameters().Length == 0 ? null : new[] { value };
			return Host.StartRoutine(this, (IEnumerator)m.Invoke(this, args), method);
		}
		public void StopAllCoroutines() { foreach (Coroutine co in coroutines) co.done = true; }
		public void Invoke(string method, float time) { invokes.Add(new KeyValuePair<string, float>(method, Time.time + time)); }
		public static void print(object message) { Debug.Log(message); }
	}

	public sealed class Transform : Component, IEnumerable
	{
		Transform parentT;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				Vector3 p = position; Quaternion r = rotation;
				bool was = gameObject.activeInHierarchy;
				if (parentT != null) parentT.children.Remove(this);
				parentT = value;
				if (value != null) value.children.Add(this);
				position = p; rotation = r;
				if (was != gameObject.activeInHierarchy) Host.ActivationChanged(gameObject, !was);
			}
		}
		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale { get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); } }
		public Vector3 position
		{
			get { return parentT == null ? localPosition : parentT.TransformPoint(localPosition); }
			set { localPosition = parentT == null ? value : parentT.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}

		public void Translate(Vector3 v) { Translate(v, Space.Self); }
		public void Translate(Vector3 v, Space space) { position += space == Space.Self ? rotation * v : v; }
		public void Rotate(Vector3 euler) { Rotate(euler, Space.Self); }
		public void Rotate(Vector3 euler, Space space)
		{
			Quaternion q = Quaternion.Euler(euler);
			if (space == Space.Self) localRotation = localRotation * q;
			else rotation = q * rotation;
		}
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
		// The old two-argument form: about a world axis through the object's own position, angle in radians.
		public void RotateAround(Vector3 axis, float angle) { rotation = Quaternion.AngleAxis(angle * Mathf.Rad2Deg, axis) * rotation; }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }

		internal IEnumerable<GameObject> Subtree()
		{
			yield return gameObject;
			foreach (Transform c in children.ToList()) foreach (GameObject g in c.Subtree()) yield return g;
		}
		public string Path { get { return parentT == null ? gameObject.name : parentT.Path + "/" + gameObject.name; } }
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction { public readonly float seconds; public WaitForSeconds(float s) { seconds = s; } }
	public sealed class WaitForEndOfFrame : YieldInstruction { }
	public sealed class AsyncOperation : YieldInstruction { public bool isDone; public float progress; }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float timeSinceLevelLoad { get { return time - Host.levelLoadTime; } }
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// Each frame adds a fixed step here: 1/60 s by default, or 1/30 ≈ 0.0333 s when
		/// targetFrameRate is 30. Unity's deltaTime is the measured length of the last frame.
		/// </summary>
		public static float deltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 60); } }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Host.Print("Warning: " + message); }
		public static void LogError(object message) { Host.Print("Error: " + message); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static bool runInBackground;
		public static string version = "1.0";
		/// <summary>
		/// Always the Linux player here, whatever machine runs it, unlike Unity, which reports the
		/// platform it runs on.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		/// <summary>
		/// A plain field set to English, unlike Unity, which reads the operating system's language.
		/// </summary>
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static bool isWebPlayer { get { return false; } }
		public static string srcValue { get { return ""; } }
		public static string absoluteURL { get { return ""; } }
		public static string persistentDataPath { get { return Host.DataPath; } }
		/// <summary>
		/// Follows Host.Online only, unlike Unity, which checks the device's network.
		/// </summary>
		public static NetworkReachability internetReachability { get { return Host.Online ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; } }
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }
		public static void LoadLevel(int index) { Host.Load(index, false, true); }
		public static void LoadLevel(string name) { Host.Load(Host.Index(name), false, true); }
		public static void LoadLevelAdditive(int index) { Host.Load(index, true, true); }
		public static void LoadLevelAdditive(string name) { Host.Load(Host.Index(name), true, true); }
		/// <summary>
		/// Here the scene loads all at once after the frame in which this is called, or at the end
		/// of the next Frame when called outside one. isDone and progress then jump straight to
		/// true and 1. Unity loads in the background over several frames, with progress values in
		/// between.
		/// </summary>
		public static AsyncOperation LoadLevelAsync(int index) { return Host.Load(index, false, false); }
		public static AsyncOperation LoadLevelAsync(string name) { return Host.Load(Host.Index(name), false, false); }
		public static void OpenURL(string url) { Host.Print("OpenURL " + url); }
		/// <summary>
		/// Only logs and sets a flag that ends Host.Run. Unlike Unity, scripts keep running if
		/// frames are driven further, and OnApplicationQuit is never sent.
		/// </summary>
		public static void Quit() { Host.Print("Quit"); Host.QuitRequested = true; }
	}

	public static class Input
	{
		public static bool GetKey(KeyCode key) { return Host.held.Contains(key); }
		public static bool GetKey(string key) { KeyCode k; return Enum.TryParse(key, true, out k) && GetKey(k) || key == "up" && GetKey(KeyCode.UpArrow) || key == "down" && GetKey(KeyCode.DownArrow) || key == "left" && GetKey(KeyCode.LeftArrow) || key == "right" && GetKey(KeyCode.RightArrow) || key == "escape" && GetKey(KeyCode.Escape); }
		public static bool GetKeyDown(KeyCode key) { return Host.held.Contains(key) && !Host.heldBefore.Contains(key); }
		/// <summary>
		/// Gives -1, 0 or 1 at once from the held keys. With both keys of an axis held, the result
		/// is 0. Unity's default Horizontal and Vertical axes ramp toward these values over time.
		/// </summary>
		public static float GetAxis(string axis)
		{
			if (axis == "Horizontal") return (GetKey(KeyCode.RightArrow) || GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) || GetKey(KeyCode.A) ? 1 : 0);
			if (axis == "Vertical") return (GetKey(KeyCode.UpArrow) || GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.DownArrow) || GetKey(KeyCode.S) ? 1 : 0);
			return 0;
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		static string File { get { return System.IO.Path.Combine(Host.DataPath, "prefs.txt"); } }

		public static int GetInt(string key) { object v; return values.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return values.TryGetValue(key, out v) && v is float ? (float)v : 0; }
		public static string GetString(string key) { object v; return values.TryGetValue(key, out v) && v is string ? (string)v : ""; }
		public static void SetInt(string key, int v) { values[key] = v; }
		public static void SetFloat(string key, float v) { values[key] = v; }
		public static void SetString(string key, string v) { values[key] = v; }
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void DeleteKey(string key) { values.Remove(key); }
		public static void DeleteAll() { values.Clear(); }
		public static IEnumerable<KeyValuePair<string, object>> All { get { return values.OrderBy(kv => kv.Key, StringComparer.Ordinal); } }

		// One line a key: type letter, tab, key, tab, value (line breaks escaped).
		public static void Save()
		{
			// Prefs reach the file only through this call. Unity also writes them to disk when the
			// application quits, which Application.Quit does not do here.
			Directory.CreateDirectory(Host.DataPath);
			System.IO.File.WriteAllLines(File, values.Select(kv => (kv.Value is int ? "i" : kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t"
				+ Convert.ToString(kv.Value, System.Globalization.CultureInfo.InvariantCulture).Replace("\\", "\\\\").Replace("\n", "\\n")));
		}
		internal static void Load()
		{
			values.Clear();
			if (!System.IO.File.Exists(File)) return;
			foreach (string line in System.IO.File.ReadAllLines(File))
			{
				string[] p = line.Split(new[] { '\t' }, 3);
				if (p.Length < 3) continue;
				string v = System.Text.RegularExpressions.Regex.Replace(p[2], @"\\(.)", m => m.Groups[1].Value == "n" ? "\n" : m.Groups[1].Value);
				if (p[0] == "i") values[p[1]] = int.Parse(v);
				else if (p[0] == "f") values[p[1]] = float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
				else values[p[1]] = v;
			}
		}
	}

	public static class Resources
	{
		public static Object Load(string path) { return Load(path, typeof(GameObject)); }
		/// <summary>
		/// A path with no registered prefab gives a fresh empty prefab, or a new instance of the
		/// asked type, named after the path. Unity returns null for an asset it cannot find. With
		/// no type given, a GameObject is assumed here.
		/// </summary>
		public static Object Load(string path, Type type)
		{
			GameObject prefab;
			if (Host.prefabs.TryGetValue(path, out prefab)) return prefab;
			Object blank = type == typeof(GameObject) ? Host.MakePrefab(new GameObject(path)) : (Object)Activator.CreateInstance(type);
			blank.name = path;
			return blank;
		}
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
	}

	/// <summary>The host program's side of the engine: settings, scenes, frames, contacts and the log.</summary>
	public static class Host
	{
		public static string DataPath, FileHostBase, BatchCodesFile, BatchOffer, SignedInUser;
		public static bool Online;
		public static int ScreenWidth = 1280, ScreenHeight = 720;
		public static bool QuitRequested;
		public static readonly List<string> Log = new List<string>();
		public static TextWriter Output = Console.Out;

		internal static readonly Dictionary<int, KeyValuePair<string, Action>> scenes = new Dictionary<int, KeyValuePair<string, Action>>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = new HashSet<KeyCode>();
		internal static float levelLoadTime;
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static readonly List<Component> pendingAwake = new List<Component>();
		static int building;
		static bool inFrame;
		static int pendingLoad = -1;
		static bool pendingAdditive;
		static AsyncOperation pendingOp;

		public static void Print(string line)
		{
			Log.Add(line);
			if (Output != null) Output.WriteLine(line);
		}

		public static string Env(string name, string def)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? def : v;
		}

		/// <summary>Drops every object and all frame state, rereads the settings and the saved prefs.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.ToList()) { g.destroyed = true; foreach (Component c in g.components) c.destroyed = true; }
			objects.Clear(); doomed.Clear(); pendingAwake.Clear(); prefabs.Clear(); held.Clear(); heldBefore.Clear(); Log.Clear();
			building = 0; inFrame = false; pendingLoad = -1; pendingOp = null;
			Application.targetFrameRate = -1; Application.loadedLevel = 0; Application.loadedLevelName = "";
			QuitRequested = false;
			Time.time = 0; levelLoadTime = 0;
			ScreenWidth = 1280; ScreenHeight = 720;
			DataPath = Env("GAME_DATA", System.IO.Path.Combine(Environment.CurrentDirectory, "gamedata"));
			Online = Env("GAME_ONLINE", "0") == "1";
			FileHostBase = Env("GAME_FILES", new Uri(System.IO.Path.Combine(AppContext.BaseDirectory, "files")).AbsoluteUri);
			BatchCodesFile = Env("GAME_BATCH_CODES", null);
			BatchOffer = Env("GAME_BATCH_OFFER", null);
			SignedInUser = Env("GAME_USER", null);
			PlayerPrefs.Load();
		}

		public static void Register(int index, string name, Action build) { scenes[index] = new KeyValuePair<string, Action>(name, build); }
		public static void RegisterPrefab(string path, GameObject go) { prefabs[path] = MakePrefab(go); }
		internal static GameObject MakePrefab(GameObject go)
		{
			foreach (GameObject g in go.transform.Subtree()) { objects.Remove(g); g.prefab = true; }
			pendingAwake.RemoveAll(c => c.gameObject.prefab);
			return go;
		}
		internal static int Index(string name)
		{
			foreach (var s in scenes) if (s.Value.Key == name) return s.Key;
			throw new ArgumentException("no scene named " + name);
		}

		public static IEnumerable<GameObject> Live() { return objects.Where(g => !g.destroyed).ToList(); }

		internal static void Created(GameObject g) { objects.Add(g); }

		internal static void ComponentAdded(Component c)
		{
			GameObject g = c.gameObject;
			if (g.prefab) return;
			if (building > 0 || !g.activeInHierarchy || !g.awoken) { if (!pendingAwake.Contains(c)) pendingAwake.Add(c); if (building == 0 && g.activeInHierarchy) Wake(g); return; }
			Call(c, "Awake");
			if (c.Runs) Call(c, "OnEnable");
		}

		static void Wake(GameObject g)
		{
			g.awoken = true;
			foreach (Component c in pendingAwake.Where(x => x.gameObject == g).ToList())
			{
				pendingAwake.Remove(c);
				if (c.destroyed) continue;
				Call(c, "Awake");
				if (c.Runs) Call(c, "OnEnable");
			}
		}

		internal static void ActivationChanged(GameObject root, bool nowActive)
		{
			foreach (GameObject g in root.transform.Subtree())
			{
				if (g != root && !g.activeSelf) continue;
				if (nowActive)
				{
					if (building > 0) continue;
					if (!g.awoken || pendingAwake.Any(c => c.gameObject == g)) { Wake(g); continue; }
					foreach (Component c in g.components.ToList()) if (c.Runs) Call(c, "OnEnable");
				}
				else
				{
					foreach (Component c in g.components.ToList())
					{
						if (c is Behaviour && ((Behaviour)c).enabled && g.awoken) Call(c, "OnDisable");
						MonoBehaviour m = c as MonoBehaviour;
						if (m != null) m.coroutines.Clear();
					}
				}
			}
		}

		internal static void KeepOnLoad(Object o)
		{
			GameObject g = o as GameObject ?? ((Component)o).gameObject;
			g.transform.root.gameObject.keep = true;
		}

		internal static void DestroyLater(Object o, float t)
		{
			if (t <= 0 && !inFrame) DestroyNow(o);
			else doomed.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}

		internal static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			GameObject g = o as GameObject;
			if (g != null)
			{
				List<GameObject> tree = g.transform.Subtree().ToList();
				foreach (GameObject x in tree)
					foreach (Component c in x.components.ToList())
					{
						if (x.activeInHierarchy && c is Behaviour && ((Behaviour)c).enabled && x.awoken) Call(c, "OnDisable");
						if (x.awoken) Call(c, "OnDestroy");
					}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
				foreach (GameObject x in tree) { x.destroyed = true; foreach (Component c in x.components) c.destroyed = true; objects.Remove(x); }
				return;
			}
			Component comp = (Component)o;
			if (comp.Runs && comp.gameObject.awoken) Call(comp, "OnDisable");
			if (comp.gameObject.awoken) Call(comp, "OnDestroy");
			comp.destroyed = true;
			comp.gameObject.components.Remove(comp);
		}

		// Copies a game object (or a component's object) with its children; references between the
		// copied parts point at the copies, as Unity's Instantiate does.
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>();
			building++;
			GameObject copy = CloneTree(src, null, map);
			foreach (var pair in map.ToList())
			{
				Component c = pair.Value as Component;
				if (c == null || c is Transform) continue;
				for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
					foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						object v = f.GetValue(c), mapped;
						if (v != null && map.TryGetValue(v, out mapped)) f.SetValue(c, mapped);
					}
			}
			building--;
			copy.transform.localPosition = src.transform.position;
			copy.transform.localRotation = src.transform.rotation;
			if (copy.activeInHierarchy) foreach (GameObject g in copy.transform.Subtree()) if (g.activeInHierarchy) Wake(g);
			return original is GameObject ? (Object)copy : copy.GetComponent(original.GetType());
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer, isStatic = src.isStatic };
			g.SetActive(src.activeSelf);
			map[src] = g; map[src.transform] = g.transform;
			if (parent != null) { g.transform.parent = parent; }
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.components)
			{
				if (c is Transform) continue;
				Component k = (Component)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, null);
				k.gameObject = g;
				MonoBehaviour mb = k as MonoBehaviour;
				if (mb != null) typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(mb, new List<Coroutine>());
				if (k is Behaviour) ((Behaviour)k).started = false;
				g.components.Add(k);
				pendingAwake.Add(k);
				map[c] = k;
			}
			foreach (Transform child in src.transform.children.ToList()) CloneTree(child.gameObject, g.transform, map);
			return g;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			var key = (type, name);
			MethodInfo m;
			if (!methods.TryGetValue(key, out m))
			{
				for (Type t = type; t != null && m == null; t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
				methods[key] = m;
			}
			return m;
		}

		/// <summary>Calls a message method by name on one component; an IEnumerator result starts as a coroutine.</summary>
		internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(c.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null : new[] { hasArg ? arg : (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			object result;
			try { result = m.Invoke(c, args); }
			catch (TargetInvocationException e) { Print("Exception in " + c.GetType().Name + "." + name + ": " + e.InnerException); return true; }
			IEnumerator routine = result as IEnumerator;
			if (routine != null && c is MonoBehaviour) StartRoutine((MonoBehaviour)c, routine, name);
			return true;
		}

		internal static void Send(GameObject g, string name, object arg, bool hasArg, SendMessageOptions options)
		{
			bool any = false;
			foreach (Component c in g.components.ToList())
				if (!c.destroyed && Call(c, name, arg, hasArg)) any = true;
			if (!any && options == SendMessageOptions.RequireReceiver)
				Print("Error: SendMessage " + name + " has no receiver on " + g.name);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			var co = new Coroutine { owner = owner, methodName = name };
			co.stack.Push(routine);
			owner.coroutines.Add(co);
			Step(co);
			return co;
		}

		static bool Ready(Coroutine co, bool endOfFrame)
		{
			if (co.endOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (co.waitFor is Coroutine) return ((Coroutine)co.waitFor).done;
			if (co.waitFor is WWW) return ((WWW)co.waitFor).isDone;
			if (co.waitFor is AsyncOperation) return ((AsyncOperation)co.waitFor).isDone;
			return Time.time >= co.resumeAt - 1e-5f;
		}

		static void Step(Coroutine co)
		{
			co.waitFor = null; co.endOfFrame = false; co.resumeAt = Time.time + Time.deltaTime;
			while (!co.done && co.stack.Count > 0)
			{
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; break; }
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Print("Exception in coroutine of " + co.owner.GetType().Name + ": " + e); co.done = true; break; }
				if (!more) { co.stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is WaitForSeconds) co.resumeAt = Time.time + ((WaitForSeconds)y).seconds;
				else if (y is WaitForEndOfFrame) co.endOfFrame = true;
				else if (y is Coroutine || y is WWW || y is AsyncOperation) co.waitFor = y;
				return;
			}
			co.done = true;
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (GameObject g in Live())
				foreach (MonoBehaviour m in g.components.OfType<MonoBehaviour>().ToList())
					foreach (Coroutine co in m.coroutines.ToList())
					{
						if (co.done) { m.coroutines.Remove(co); continue; }
						if (!g.activeInHierarchy || m.destroyed) { co.done = true; continue; }
						if (Ready(co, endOfFrame)) Step(co);
					}
		}

		static List<Component> Running() { return Live().SelectMany(g => g.components.ToList()).Where(c => c.Runs && c.gameObject.awoken).ToList(); }

		/// <summary>One frame: Start where due, Update, physics, coroutines, Invoke, LateUpdate, end of frame.</summary>
		public static void Frame()
		{
			inFrame = true;
			StartDue();
			foreach (Component c in Running()) if (c.Runs && (!(c is Behaviour) || ((Behaviour)c).started)) Call(c, "Update");
			// Physics steps once per frame by deltaTime, after Update, and FixedUpdate is never
			// called. Unity runs fixed steps of Time.fixedDeltaTime before Update.
			foreach (Rigidbody r in Live().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToList()) r.Step(Time.deltaTime);
			RunCoroutines(false);
			foreach (MonoBehaviour m in Running().OfType<MonoBehaviour>())
				foreach (var inv in m.invokes.Where(i => i.Value <= Time.time + 1e-5f).ToList()) { m.invokes.Remove(inv); Call(m, inv.Key); }
			foreach (Component c in Running()) if (c.Runs && (!(c is Behaviour) || ((Behaviour)c).started)) Call(c, "LateUpdate");
			RunCoroutines(true);
			Visibility();
			foreach (AudioSource a in Live().SelectMany(g => g.components.OfType<AudioSource>()).ToList()) a.EndFrame();
			foreach (var d in doomed.Where(d => d.Value <= Time.time + 1e-5f).ToList()) { doomed.Remove(d); DestroyNow(d.Key); }
			heldBefore.Clear(); heldBefore.UnionWith(held);
			Time.time += Time.deltaTime;
			inFrame = false;
			if (pendingLoad >= 0) { int l = pendingLoad; pendingLoad = -1; DoLoad(l, pendingAdditive); if (pendingOp != null) { pendingOp.isDone = true; pendingOp.progress = 1; } }
		}

		/// <summary>Start of every running behaviour that has not started yet: due before a frame's
		/// input and its Updates.</summary>
		public static void StartDue()
		{
			foreach (Component c in Running())
			{
				Behaviour b = c as Behaviour;
				if (b != null && !b.started && c.Runs) { b.started = true; Call(c, "Start"); }
			}
		}

		// OnBecameVisible/OnBecameInvisible when a renderer's box enters or leaves the view of every active camera that draws its layer
		// (in x and y, at the camera's distance for a perspective camera).
		static void Visibility()
		{
			List<Camera> cams = Object.FindObjectsOfType<Camera>().Where(c => c.enabled).ToList();
			foreach (Renderer r in Object.FindObjectsOfType<Renderer>())
			{
				Vector3 p = r.transform.position, s = r.transform.lossyScale * 0.5f;
				bool seen = cams.Any(c =>
				{
					if ((c.cullingMask & (1 << r.gameObject.layer)) == 0) return false;
					Vector3 d = p - c.transform.position;
					float hh = c.orthographic ? c.orthographicSize : Math.Abs(d.z) * Mathf.Sin(c.fieldOfView * Mathf.Deg2Rad / 2) / Mathf.Cos(c.fieldOfView * Mathf.Deg2Rad / 2);
					return Math.Abs(d.x) <= hh * ScreenWidth / ScreenHeight + Math.Abs(s.x) && Math.Abs(d.y) <= hh + Math.Abs(s.y);
				});
				if (seen != r.seen) { r.seen = seen; Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible", null, false, SendMessageOptions.DontRequireReceiver); }
			}
		}

		/// <summary>Frames until that much simulated time has passed (stops early when the game quits).</summary>
		public static void Run(float seconds)
		{
			float end = Time.time + seconds;
			while (Time.time < end - 1e-4f && !QuitRequested) Frame();
		}

		public static void SetKey(KeyCode key, bool down) { if (down) held.Add(key); else held.Remove(key); }

		internal static AsyncOperation Load(int index, bool additive, bool now)
		{
			var op = new AsyncOperation();
			if (!inFrame && now) { DoLoad(index, additive); op.isDone = true; return op; }
			pendingLoad = index; pendingAdditive = additive; pendingOp = op;
			return op;
		}

		static void DoLoad(int index, bool additive)
		{
			KeyValuePair<string, Action> scene;
			if (!scenes.TryGetValue(index, out scene)) { Print("Error: no scene " + index); return; }
			if (!additive)
			{
				foreach (GameObject g in Live().Where(g => g.transform.parent == null && !g.transform.root.gameObject.keep).ToList()) DestroyNow(g);
				doomed.Clear();
				Application.loadedLevel = index;
				Application.loadedLevelName = scene.Key;
				levelLoadTime = Time.time;
			}
			Print((additive ? "Loaded additively scene " : "Loaded scene ") + index + " " + scene.Key);
			building++;
			try { scene.Value(); }
			finally { building--; }
			foreach (GameObject g in objects.ToList()) if (!g.destroyed && g.activeInHierarchy && pendingAwake.Any(c => c.gameObject == g)) Wake(g);
			foreach (GameObject g in Live())
				foreach (Component c in g.components.ToList()) if (g.activeInHierarchy) Call(c, "OnLevelWasLoaded", index, true);
		}

		/// <summary>Delivers a contact between two objects' colliders: trigger or collision messages to both
		/// sides, and to the object holding the rigidbody above a collider, as Unity does.</summary>
		public static void Contact(GameObject a, GameObject b, bool enter)
		{
			Collider ca = a.GetComponent<Collider>(), cb = b.GetComponent<Collider>();
			if (ca == null || cb == null) { Print("Error: no collider on " + (ca == null ? a.name : b.name)); return; }
			// No Rigidbody is needed on either side here for the messages to go out. Unity sends
			// trigger and collision messages only when at least one of the pair has a Rigidbody.
			bool trigger = ca.isTrigger || cb.isTrigger;
			string msg = (trigger ? "OnTrigger" : "OnCollision") + (enter ? "Enter" : "Exit");
			Deliver(a, msg, trigger ? (object)cb : new Collision(cb));
			Deliver(b, msg, trigger ? (object)ca : new Collision(ca));
		}

		static void Deliver(GameObject g, string msg, object arg)
		{
			if (!g.activeInHierarchy) return;
			// Disabled behaviours get no contact message here. Unity sends collision and trigger
			// messages to disabled MonoBehaviours too.
			foreach (Component c in g.components.ToList()) if (c is Behaviour ? ((Behaviour)c).enabled : true) Call(c, msg, arg, true);
			if (g.GetComponent<Rigidbody>() == null)
				for (Transform t = g.transform.parent; t != null; t = t.parent)
					if (t.GetComponent<Rigidbody>() != null) { foreach (Component c in t.gameObject.components.ToList()) if (!(c is Behaviour) || ((Behaviour)c).enabled) Call(c, msg, arg, true); break; }
		}
	}
}
