/*
 * Static helpers over Unity's Social API and network reachability: a connection check, the local
 * user's sign-in state and name, and starting sign-in, whose result is only logged when
 * Preload.DEBUG is set.
 */
using UnityEngine;

public class NGooglePlayServices : MonoBehaviour 
{
	//Achievement ids on the sign-in service, in the order of the game's achievements 1..36
	public static string[] ACHIEVE_ID = {
		"ACH_01", "ACH_02", "ACH_03", "ACH_04", "ACH_05", "ACH_06",
		"ACH_07", "ACH_08", "ACH_09", "ACH_10", "ACH_11", "ACH_12",
		"ACH_13", "ACH_14", "ACH_15", "ACH_16", "ACH_17", "ACH_18",
		"ACH_19", "ACH_20", "ACH_21", "ACH_22", "ACH_23", "ACH_24",
		"ACH_25", "ACH_26", "ACH_27", "ACH_28", "ACH_29", "ACH_30",
		"ACH_31", "ACH_32", "ACH_33", "ACH_34", "ACH_35", "ACH_36"
	};

	public static bool InternetLive()
	{
		// Carrier data or a local network both count as live; it does not show that a server
		// answers.
		return Application.internetReachability != NetworkReachability.NotReachable;
	}

	public static bool UserLogged()
	{
		return Social.localUser.authenticated;
	}

	public static string UserName()
	{
		return Social.localUser.userName;
	}

	public static void LogToGPlay()
	{
		Social.localUser.Authenticate((bool success) => {
			if(Preload.DEBUG) Debug.Log("Sign in: " + success);
		});
	}
}
