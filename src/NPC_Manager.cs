/*
 * Issues and redeems promo codes stored as PromoCodes objects on Parse, then applies what a code
 * unlocks through the parent's InGameShop or through PlayerPrefs. Start's coroutine checks
 * inspector flags once a second, and generating codes, checking a code, downloading the list and
 * applying a pending unlock are all started from that loop. Redemption finishes in a Parse
 * continuation that only records the unlock name in unlockName; the loop then passes that name to
 * UnlockGameFeature and clears it. ReportState turns each numbered outcome into console text in
 * debugMode, or into lbl_promo text otherwise.
 */
using UnityEngine;
using System.Collections.Generic;
using Parse;
using System;
using System.Collections;


public class NPC_Manager : MonoBehaviour
{
    /// <summary>
    /// Promo code unlock tool
    /// </summary>
    //Specify the amount
    public int amountOfCodesToGenerate;
    //Special unlocks
    private string unlockName;
    /// <summary>
    /// Unlock name written into each generated code; UnlockGameFeature reacts only to the exact
    /// names it lists, so any other value makes codes that redeem to nothing.
    /// </summary>
    public string unlock;
    //To make it work
    public bool generateCodes;

    //Store code we entered here
    public string codeToCheck;
    /// <summary>
    /// Copied into the Comment field of every code NPC_Write creates.
    /// </summary>
    public string comment;
    //Check if the code is valid
    public bool checkCodeNow;

    //Device ID
    private string deviceID;

    //Print fine/error text to console/UILabel
    public bool debugMode;

    //Check if we need to download the whole promo codes list 
    public bool getPromocodes;
    /// <summary>
    /// Filled by GetPromoCodes with the ObjectId of each downloaded code; nothing clears it, so a
    /// second download appends the same ids again.
    /// </summary>
    private List<string> allPromoCodes = new List<string>();

    //Promo Code UILabel
    public UILabel lbl_promo;
	//Code enter inputfield
	public UIInput input_promo;

    //Our InGameShop object
    private InGameShop inGameShop;
	/// <summary>
	/// GetDeviceID overwrites this on Android; on other platforms it keeps this value and is not
	/// used for deviceID.
	/// </summary>
	string android_id = "test";
    // Use this for initialization
    IEnumerator Start()
    {
        // On Android the id comes from the system setting through GetDeviceID. Every other
        // platform shares one fixed id, so all of them count as the same device when a code's
        // DeviceID is compared.
        if (Application.platform == RuntimePlatform.Android){
			//ANDROID ID CODE
			deviceID = GetDeviceID();
        }
        else
        {
            deviceID = "testID";
        }

        // InGameShop is taken from the parent, so this object must sit under the shop;
        // UnlockGameFeature calls it for most unlocks.
        inGameShop = transform.parent.GetComponent<InGameShop>();

        // Endless loop: each pass handles every raised flag once and lowers it, then waits one
        // second. An inspector toggle or a redemption result therefore takes effect within about a
        // second.
        while (true)
        {

            //Generate amount of codes specified with the special unlock
            if (generateCodes)
            {
                NPC_Write(amountOfCodesToGenerate, unlock);
                generateCodes = false;
            }

            //Check code if exists/claimed
            if (checkCodeNow)
            {
                NPC_Check(codeToCheck);
                checkCodeNow = false;
            }

            // unlockName is written from NPC_Check's Parse continuation; applying it here keeps
            // the InGameShop calls inside this coroutine, and clearing it stops the same unlock
            // from repeating on every pass.
            if (unlockName != string.Empty)
            {
                UnlockGameFeature(unlockName);
                unlockName = string.Empty;
            }

            //Check the amount of promocodes
            if (getPromocodes)
            {
                GetPromoCodes();
                getPromocodes = false;
            }

            yield return new WaitForSeconds(1);
        }
    }

    //Amount and unlock
    void NPC_Write(int _amount, string _unlockName)
    {
        // A zero or negative amount, or an empty unlock name, creates nothing and reports state 2.
        // Example: amount 3 with unlock golden_key starts three saves and reports state 1.
        if (_amount > 0 && !string.IsNullOrEmpty(_unlockName))
        {
            //One PromoCodes object per code; its ObjectId is the code
            for (int i = 0; i < _amount; i++)
            {
                ParseObject code = new ParseObject("PromoCodes");
                code["Unlock"] = _unlockName;
                // Each new code starts unredeemed with an empty DeviceID, which is the state
                // NPC_Check treats as claimable.
                code["Redeemed"] = false;
                code["DeviceID"] = string.Empty;
                code["Comment"] = comment;
                // The save is not awaited, so ReportState(1) runs once the saves have started, not
                // once they have finished.
                code.SaveAsync();
            }
            ReportState(1);
        }
        else
        {
            ReportState(2);
        }
    }

    void GetPromoCodes()
    {
        var query = ParseObject.GetQuery("PromoCodes");
        query.FindAsync().ContinueWith(t =>
        {
            IList<ParseObject> result = (IList<ParseObject>)t.Result;
            // This handler runs after the query completes; Count is the number of PromoCodes
            // objects the query returned.
            Debug.Log("Total amount of promo codes: " + result.Count);

            foreach (var promoCode in result)
            {
                allPromoCodes.Add(promoCode.ObjectId);
            }

            Debug.Log(string.Join("\n", allPromoCodes.ToArray()));
        });
    }

    //Code
    void NPC_Check(string _code)
    {
        //A code was entered
        if (_code != string.Empty)
        {

            //InternetAvailable = true
            if (NGooglePlayServices.InternetLive())
            {
                //Find ONE file where the code is
                var query = ParseObject.GetQuery("PromoCodes");
                // GetAsync looks the code up by ObjectId, so the typed text must match the id
                // exactly.
                query.GetAsync(_code).ContinueWith(t =>
                {
                    // Reading t.Result on a failed lookup, such as an unknown code, throws; the
                    // catch reports that as state 6.
                    try
                    {
                        //This is the code we are trying to get
                        ParseObject code = t.Result;

                        //Code has NOT been redeemed
                        if (!code.Get<bool>("Redeemed"))
                        {
							// First redemption claims the code for this device, so a later check
							// from the same device counts as a restore (state 4) and unlocks
							// again.
							code["Redeemed"]= true;
							code["DeviceID"] = deviceID;
                            code.SaveAsync();
                            //Success
                            ReportState(3);

                            //Save for thread
                            unlockName = code.Get<string>("Unlock");
                        }
                        else if (code.Get<bool>("Redeemed") && code.Get<string>("DeviceID") == deviceID)
                        {
                            //Already Redeemed
                            ReportState(4);

                            //Save for thread
                            unlockName = code.Get<string>("Unlock");

                        }
                        else
                        {
                            // The code was redeemed by a different DeviceID, so nothing is
                            // unlocked.
                            ReportState(5);
                        }
                    } catch
                    {
                        ReportState(6);
                    }
                });
            }
            else
            {
                ReportState(8);
            }
        }
        else
        {
            ReportState(7);
        }
    }

    /// <summary>
    /// Reads Settings.Secure android_id through JNI from Unity's current activity and returns
    /// NCryptor.Crypt of it, so stored DeviceIDs hold that result rather than the raw id. It works
    /// only on Android, which Start checks before calling it.
    /// </summary>
    string GetDeviceID()
    {
		var clazz = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		var activity = clazz.GetStatic<AndroidJavaObject>("currentActivity");
		var contentResolver = activity.Call<AndroidJavaObject>("getContentResolver");
		var settingsSecure = new AndroidJavaClass("android.provider.Settings$Secure");
		android_id = settingsSecure.CallStatic<string>("getString", contentResolver, "android_id");

		return NCryptor.Crypt(android_id);
    }

    void ReportState(int _case)
    {

        // Outcome numbers: 1 created, 2 bad input, 3 redeemed, 4 restored, 5 taken by another
        // device, 6 lookup failed, 7 empty code, 8 offline; any other number shows nothing.
        // Without debugMode, lbl_promo must be assigned.
        if (debugMode)
        {
            switch (_case)
            {
                case 1:
                    // Uses the inspector fields rather than NPC_Write's arguments; Start passes
                    // those same fields in.
                    Debug.Log("Succesfully created " + amountOfCodesToGenerate + " promo codes with \"" + unlock + "\" name.");
                    break;
                case 2:
                    Debug.Log("Seems you haven't provided the amount or the unlock name!");
                    break;
                case 3:
                    Debug.Log("Code succesfully redeemed!");
                    break;
                case 4:
                    Debug.Log("You succesfully restored your promo code!");
                    break;
                case 5:
                    Debug.Log("Sorry, the code you have entered was already redeemed!");
                    break;
                case 6:
                    Debug.Log("Sorry, the code you have entered is invalid!");
                    break;
                case 7:
                    Debug.Log("Error. Please provide the code to check!");
                    break;
                case 8:
                    Debug.Log("Error. No internet connection!");
                    break;
            }

        }
        else
        {
            switch (_case)
            {
                case 1:
                    // [FFFF00] is NGUI colour markup that tints the label text.
                    lbl_promo.text = "[FFFF00]Succesfully created " + amountOfCodesToGenerate + " promo codes with \"" + unlock + "\" name.";
                    break;
                case 2:
                    lbl_promo.text = "[FFFF00]Seems you haven't provided the amount or the unlock name!";
                    break;
                case 3:
                    lbl_promo.text = "[FFFF00]Code succesfully redeemed!";
                    break;
                case 4:
                    lbl_promo.text = "[FFFF00]You succesfully restored your promo code!";
                    break;
                case 5:
                    lbl_promo.text = "[FFFF00]Sorry, the code you have entered was already redeemed!";
                    break;
                case 6:
                    lbl_promo.text = "[FFFF00]Sorry, the code you have entered is invalid!";
                    break;
                case 7:
                    lbl_promo.text = "[FFFF00]Error. Please provide the code to check!";
                    break;
                case 8:
                    lbl_promo.text = "[FFFF00]Error. No internet connection!";
                    break;
            }
        }
    }

    //Redeem Code Button
    void RedeemCode()
    {
        //Redeem
        NPC_Check(input_promo.text);
    }

    void UnlockGameFeature(string _unlockName)
    {
        // Names are compared exactly; an unrecognised name does nothing.
        if (_unlockName == "no_ads")
        {
            inGameShop.LetsUnlockADS();
        }
        else if (_unlockName == "golden_ship")
        {
            inGameShop.LetsUnlockGoldenShip();
        }
        else if (_unlockName == "golden_key")
        {
            inGameShop.LetsUnlockGoldenKey();
        }
        else if (_unlockName == "golden_shield")
        {
            inGameShop.LetsUnlockGoldenShield();
        }
        else if (_unlockName == "unlock_levels")
        {
            inGameShop.LetsUnlockAllLevels();
        }
        else if (_unlockName == "gship_and_gkey")
        {
            // The combined unlock applies both the ship and the key.
            inGameShop.LetsUnlockGoldenShip();
            inGameShop.LetsUnlockGoldenKey();
        }
        else if (_unlockName == "wipe_saves")
        {
            //Wipe the hard drive
            PlayerPrefs.DeleteAll();
        }
        else if (_unlockName == "switch_gshield")
        {
            // Inverts the stored golden_shield flag based on the current InGameShop.GOLDEN_SHIELD
            // value, so redeeming this twice restores the original state.
            if (InGameShop.GOLDEN_SHIELD)
            {
                PlayerPrefsBase.SetBool("golden_shield", false);
            }
            else
            {
                PlayerPrefsBase.SetBool("golden_shield", true);
            }
        }
        else if (_unlockName == "disable_all")
        {
            DisableShopItems();
        }
    }

    /// <summary>
    /// Sets every stored unlock flag to false, including levels_unlock and all_in, which
    /// UnlockGameFeature never sets directly.
    /// </summary>
    void DisableShopItems()
    {
        PlayerPrefsBase.SetBool("golden_ship", false);
        PlayerPrefsBase.SetBool("golden_shield", false);
        PlayerPrefsBase.SetBool("golden_key", false);
        PlayerPrefsBase.SetBool("ads_unlock", false);
        PlayerPrefsBase.SetBool("levels_unlock", false);
        PlayerPrefsBase.SetBool("all_in", false);
    }
}
