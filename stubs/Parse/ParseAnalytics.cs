// Stand-in for the Parse SDK's analytics: an event with its dimensions is logged (Host.Log keeps it).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Parse
{
	public static class ParseAnalytics
	{
		public static ParseTask<object> TrackEventAsync(string name, IDictionary<string, string> dimensions)
		{
			Host.Print("Parse event " + name + ": " + string.Join(", ", dimensions.Select(d => d.Key.TrimEnd(':', ' ') + "=" + d.Value)));
			return new ParseTask<object>(null, null);
		}
	}
}
