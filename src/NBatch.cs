/*
 * Hooks the Batch plugin's unlock events and then starts the plugin. Automatic offers and redeemed
 * codes both unlock each feature reference through InGameShop and tell the shop to run Checker.
 * Automatic offers also open the notification window, while manual codes report their outcome in
 * dynamicLabel through ReportState.
 */
using UnityEngine;
using Batch;

public class NBatch : MonoBehaviour 
{
	public BatchPlugin BatchPlugin;
	public Transform notificationWindow;
	public GameObject shop;
	
	public UILabel dynamicLabel;
	public UIInput promoInput;
	
	private void Start()
	{
		BatchPlugin.Unlock.RedeemAutomaticOffer += BatchRedeemAutomaticOffer;
		BatchPlugin.Unlock.RedeemCodeSuccess += BatchRedeemCodeSuccess;
		BatchPlugin.Unlock.RedeemCodeFailed += BatchRedeemCodeFailed;
		
		BatchPlugin.Push.GCMSenderID = "YOUR_GCM_SENDER_ID";
		Config config = new Config();
		config.AndroidAPIKey = "YOUR_BATCH_API_KEY";
		BatchPlugin.Push.Setup();
		
		BatchPlugin.StartPlugin(config);
	}
	
	private void BatchRedeemAutomaticOffer(Offer offer)
	{
		foreach(Feature feature in offer.Features)
		{
			var featRef = feature.Reference;
			InGameShop.UnlockNewAbility(featRef);
		}
		ShowNotification();
	}
	
	private void ShowNotification()
	{
		notificationWindow.gameObject.SetActive(true);
		notificationWindow.GetComponent<Animation>().Play();
		shop.SendMessage("Checker");
	}
	
	private void BatchRedeemCodeSuccess(string code, Offer offer)
    {
        foreach(Feature feature in offer.Features)
		{
			var featRef = feature.Reference;
			InGameShop.UnlockNewAbility(featRef);
		}
		
		ReportState(1);
		shop.SendMessage("Checker");
    }
	
	private void BatchRedeemCodeFailed(string code, FailReason reason, CodeErrorInfo infos)
	{
		ReportState(2);
	}
	
	/// <summary>
	/// Checks run in order: empty input reports case 3, no connection reports case 4, and only then
	/// is the code sent. The outcome arrives later through the success or failure handler.
	/// </summary>
	private void RedeemCode()
	{
		if(promoInput.text != string.Empty)
		{
			if(NGooglePlayServices.InternetLive())
			{
				BatchPlugin.Unlock.RedeemCode(promoInput.text);
			}
			else
			{
				ReportState(4);
			}
		}
		else
		{
			ReportState(3);
		}
	}
	
	/// <summary>
	/// Maps 1 to success, 2 to failure, 3 to empty input and 4 to no connection, each a localized
	/// string; any other number leaves the label unchanged.
	/// </summary>
	private void ReportState(int _case)
	{
		switch(_case)
		{
			case 1:
				dynamicLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("RedeemWindow.SUCCESS");
				break;
			case 2:
				dynamicLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("RedeemWindow.FAIL");
				break;
			case 3:
				dynamicLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("RedeemWindow.EMPTY");
				break;
			case 4:
				dynamicLabel.text = SmartLocalization.LanguageManager.Instance.GetTextValue("RedeemWindow.NoInternet");
				break;
		}
	}
}
