// Stand-in for Unity Analytics' heatmap events: each event is logged with its point and values.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityAnalyticsHeatmap
{
	public static class HeatmapEvent
	{
		public static void Send(string eventName, Vector2 point, Dictionary<string, object> options)
		{
			Host.Print("Heatmap: " + eventName + " " + point + " " + string.Join(" ", options.Select(p => p.Key + "=" + System.Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
	}
}
