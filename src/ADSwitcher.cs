using UnityEngine;

public class ADSwitcher : MonoBehaviour 
{
	public enum AD_TYPE {UNITY};
	public static AD_TYPE adType = AD_TYPE.UNITY;

	//Seconds since the last ad, counted while a level runs
	public static float adsShowTimeCounter = 0;
	//Seconds that must pass between two ads
	private const float AD_DELAY = 180;

	void Update () 
	{
		adsShowTimeCounter += Time.deltaTime;
	}

	//Ad turn at the level end
	public static void ShowADS()
	{
		if(adsShowTimeCounter >= AD_DELAY)
		{
			NUnityADS.ShowAD();
			adsShowTimeCounter = 0;
		}
	}

	//No backup ad network: the failed ad is reported
	public static void ShowBackupADS()
	{
		NParseEvent.OnAdFail();
	}
}
