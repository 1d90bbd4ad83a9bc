/*
 * When online at start, initializes Unity Ads two seconds later, if ADSwitcher chose the UNITY
 * type and the platform supports it.
 */
using UnityEngine;

public class NUnityADS : MonoBehaviour 
{
private void Start()
	{
		if(NGooglePlayServices.InternetLive())
		{
			Invoke("InitializeAD", 2);
		}
	}

	private void InitializeAD()
	{
		if(ADSwitcher.adType == ADSwitcher.AD_TYPE.UNITY)
		{
			if(UnityEngine.Advertisements.Advertisement.isSupported)
			{
				UnityEngine.Advertisements.Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");
			}
			else
			{
				if(Preload.DEBUG)
				{
					Debug.Log ("Platform is not supported!");
				}
			}
		}
	}

	/// <summary>
	/// Skipped once ads are unlocked through the shop; when no ad is ready, ADSwitcher's backup ads
	/// show instead.
	/// </summary>
	public static void ShowAD()
	{
		if(!InGameShop.UNLOCK_ADS)
		{
			if(UnityEngine.Advertisements.Advertisement.IsReady())
			{
				UnityEngine.Advertisements.Advertisement.Show();
			}
			else
			{
				ADSwitcher.ShowBackupADS();
			}
		}
	}

	/// <summary>
	/// This zone overload neither checks the unlock flag nor falls back; it shows an ad only if one
	/// is ready.
	/// </summary>
	public static void ShowAD(string _adZone)
	{
		if(UnityEngine.Advertisements.Advertisement.IsReady())
		{
			UnityEngine.Advertisements.Advertisement.Show(_adZone);
		}
	}
}
