/*
 * Gives every test a fresh start of the game inside one process: its own temporary data folder
 * named in GAME_DATA, the other GAME_ variables cleared, Host reset and every static field of the
 * game and Host assemblies set back to the value it had before the first test. Snapshot records
 * those values once; Restore writes them back through Copy, so a test's changes to arrays, lists
 * or dictionaries never reach the saved values. Tests run one at a time because they all share
 * these statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Base of every test: a new data folder, a fresh engine and the game's statics as a new
/// process has them, and the runner's scenes.</summary>
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Taken on the first Start only, so it holds the values before any test changed them.
	/// </summary>
	static List<KeyValuePair<FieldInfo, object>> startValues;
	protected readonly string dataDir;

	protected GameTest()
	{
		dataDir = Path.Combine(Path.GetTempPath(), "gametest-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dataDir);
		Environment.SetEnvironmentVariable("GAME_DATA", dataDir);
		foreach (string v in new[] { "GAME_ONLINE", "GAME_FILES", "GAME_BATCH_CODES", "GAME_BATCH_OFFER", "GAME_USER" }) Environment.SetEnvironmentVariable(v, null);
		Start();
	}

	/// <summary>A second start of the program: everything but the data folder is new.</summary>
	protected void Restart()
	{
		// Prefs are saved and the signed-in state is carried across Start so a second start keeps
		// them; the crash totals test relies on this.
		PlayerPrefs.Save();
		bool online = Host.Online;
		string user = Host.SignedInUser, codes = Host.BatchCodesFile;
		Start();
		Host.Online = online; Host.SignedInUser = user; Host.BatchCodesFile = codes;
	}

	void Start()
	{
		if (startValues == null) startValues = Snapshot();
		foreach (var kv in startValues) Restore(kv.Key, kv.Value);
		Host.Output = null;
		Host.Reset();
		Scenes.RegisterAll();
	}

	protected static string Do(string command) { return Runner.Do(command); }

	protected static string Log { get { return string.Join("\n", Host.Log); } }

	public void Dispose()
	{
		try { Directory.Delete(dataDir, true); } catch (IOException) { }
	}

	static IEnumerable<FieldInfo> Statics()
	{
		foreach (Assembly a in new[] { typeof(Preload).Assembly, typeof(Host).Assembly })
			foreach (Type t in a.GetTypes())
			{
				// Types whose names hold '<', open generic types and Host itself are left out.
				if (t.Name.Contains("<") || t.IsGenericTypeDefinition || t == typeof(Host)) continue;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsLiteral && !f.Name.Contains("<>")) yield return f;
			}
	}

	static List<KeyValuePair<FieldInfo, object>> Snapshot()
	{
		return Statics().Select(f => new KeyValuePair<FieldInfo, object>(f, Copy(f.GetValue(null)))).ToList();
	}

	static object Copy(object v)
	{
		// Arrays are cloned shallowly; lists and dictionaries are rebuilt with a constructor of
		// their own type that takes the original; any other value is kept, so an object held in a
		// static is shared, not copied.
		if (v is Array) return ((Array)v).Clone();
		if (v is IList || v is IDictionary) return Activator.CreateInstance(v.GetType(), v);
		return v;
	}

	static void Restore(FieldInfo f, object start)
	{
		// Writable fields get a new copy each time, keeping the snapshot untouched. A readonly
		// list or dictionary is emptied and refilled in place; a readonly array or other readonly
		// value is left as it is.
		if (!f.IsInitOnly) { f.SetValue(null, Copy(start)); return; }
		object now = f.GetValue(null);
		if (now is IList && start is IList && !(now is Array)) { ((IList)now).Clear(); foreach (object o in (IList)start) ((IList)now).Add(o); }
		else if (now is IDictionary && start is IDictionary) { ((IDictionary)now).Clear(); foreach (DictionaryEntry e in (IDictionary)start) ((IDictionary)now).Add(e.Key, e.Value); }
	}
}
