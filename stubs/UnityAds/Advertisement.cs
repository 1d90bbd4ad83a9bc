// Stand-in for Unity Ads: not supported and no ad ready unless the host or a test sets
// isSupported / ready; showing an ad logs it.
using UnityEngine;

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static bool isSupported;
		public static bool ready;

		public static void Initialize(string appId) { Host.Print("Ads: initialized " + appId); }

		public static bool IsReady() { return ready; }

		public static void Show() { Host.Print("Ads: ad shown"); }

		public static void Show(string zoneId) { Host.Print("Ads: ad shown in zone " + zoneId); }
	}
}
