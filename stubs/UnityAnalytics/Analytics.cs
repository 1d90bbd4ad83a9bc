// Stand-in for Unity Analytics' custom events: each event is logged with its values.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
	public static class Analytics
	{
		public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
		{
			Host.Print("Analytics: " + customEventName + " " + string.Join(" ", eventData.Select(p => p.Key + "=" + System.Convert.ToString(p.Value, System.Globalization.CultureInfo.InvariantCulture))));
		}
	}
}
