// Stand-in for the Parse SDK's ParseObject and its server: an object of a class with fields, saved to
// and read from one JSON file per class under Host.DataPath (objectId -> fields).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Parse
{
	public class ParseObject
	{
		static readonly System.Random ids = new System.Random();
		readonly Dictionary<string, object> fields;

		public string ClassName { get; private set; }
		public string ObjectId { get; private set; }

		public ParseObject(string className) : this(className, null, new Dictionary<string, object>()) { }

		ParseObject(string className, string objectId, Dictionary<string, object> fields)
		{
			ClassName = className;
			ObjectId = objectId;
			this.fields = fields;
		}

		public object this[string key]
		{
			get { return fields[key]; }
			set { fields[key] = value; }
		}

		public T Get<T>(string key)
		{
			object v = fields[key];
			return v is T ? (T)v : (T)Convert.ChangeType(v, typeof(T));
		}

		/// <summary>
		/// Saving writes the class file at once and returns a task that has already finished,
		/// unlike the Parse SDK, which saves over the network. On the first save the objectId is
		/// made here from ten random letters and digits; in Parse, the server assigns it.
		/// </summary>
		public ParseTask<ParseObject> SaveAsync()
		{
			if (ObjectId == null)
				ObjectId = new string(Enumerable.Range(0, 10).Select(i => "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789"[ids.Next(62)]).ToArray());
			Dictionary<string, Dictionary<string, object>> all = ReadClass(ClassName);
			all[ObjectId] = fields;
			Directory.CreateDirectory(Host.DataPath);
			File.WriteAllText(ClassFile(ClassName), JsonSerializer.Serialize(all));
			return new ParseTask<ParseObject>(this, null);
		}

		public static ParseQuery GetQuery(string className)
		{
			return new ParseQuery(className);
		}

		static string ClassFile(string className)
		{
			return Path.Combine(Host.DataPath, "parse_" + className + ".json");
		}

		static Dictionary<string, Dictionary<string, object>> ReadClass(string className)
		{
			var all = new Dictionary<string, Dictionary<string, object>>();
			if (!File.Exists(ClassFile(className))) return all;
			var stored = JsonSerializer.Deserialize<Dictionary<string, Dictionary<string, JsonElement>>>(File.ReadAllText(ClassFile(className)));
			foreach (var obj in stored)
				all[obj.Key] = obj.Value.ToDictionary(f => f.Key, f => Plain(f.Value));
			return all;
		}

		static object Plain(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				case JsonValueKind.Number: return e.GetDouble();
				case JsonValueKind.Null: return null;
				default: return e.ToString();
			}
		}

		internal static List<ParseObject> ReadAll(string className)
		{
			return ReadClass(className).Select(o => new ParseObject(className, o.Key, o.Value)).ToList();
		}
	}
}
