// Stand-in for the Everyplay recording service: recording state and metadata kept in memory and
// logged.
using System.Collections.Generic;
using UnityEngine;

public static class Everyplay
{
	public static readonly Dictionary<string, object> metadata = new Dictionary<string, object>();
	static bool recording;

	public static void Initialize() { Host.Print("Everyplay: initialized"); }

	/// <summary>
	/// Always true in this stub; Everyplay answers whether the device can record.
	/// </summary>
	public static bool IsSupported() { return true; }

	public static bool IsRecording() { return recording; }

	public static void StartRecording()
	{
		recording = true;
		metadata.Clear();
		Host.Print("Everyplay: recording started");
	}

	public static void StopRecording()
	{
		recording = false;
		Host.Print("Everyplay: recording stopped");
	}

	public static void SetMetadata(string key, object value)
	{
		metadata[key] = value;
		Host.Print("Everyplay: " + key + "=" + System.Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture));
	}

	public static void Show() { Host.Print("Everyplay: shown"); }
}
