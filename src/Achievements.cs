/*
 * Tracks in-level and lifetime progress, unlocks the 36 achievements, shows each new one in a
 * popup and reports unlocked ones to Google Play. Each frame, Update runs three steps in order.
 * AchievementBuffer starts popups for queued ids. AchievementMonitor tests every still-locked
 * achievement against static game state and queues new unlocks. RecheckAchieves updates the saved
 * crash, point, disc and medal counters, whose latched flags the monitor reads on the next frame.
 * Unlock state lives in LevelLogic.unlockedAchieves, indexed by achievement number minus one, and
 * is mirrored to PlayerPrefs. Popups go through achieveBuffer and timeToShowNextAchieve; the
 * ShowAchievement and WFS coroutines drop the shown id after three seconds and re-arm the flag
 * while ids remain.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using SmartLocalization;
using UnityEngine;

public class Achievements : MonoBehaviour {
    /// <summary>
    /// Matches the length of every achievePos table and the id range 1 to 36 used in the monitor.
    /// </summary>
    public const int TOTAL_ACHIEVES = 36;
    /// <summary>
    /// Lifetime counters are loaded from PlayerPrefs in Start and written back on each change;
    /// being static, every instance shares the same values.
    /// </summary>
    private static int TOTAL_SHIP_CRASHED;
    private static float TOTAL_POINTS_GAINED;
    private static int TOTAL_DISCS_DELIVERED;

    private LanguageManager langMan;
    private int achieveToShow;
    private GameObject preload;
    private GameObject achievePanel;
    private Transform achieveTextObj;
    private UILabel achieveTextLabel;
    private AchieveMenu achieveMenu;
    /// <summary>
    /// Last id taken from achieveBuffer by AchievementBuffer; WFS removes whatever id this holds
    /// when its wait ends.
    /// </summary>
    private int nextAchieveInBuffer;
    /// <summary>
    /// Set whenever an id is queued, and by WFS while ids remain; AchievementBuffer acts only while
    /// it is true, and ShowAchievement clears it.
    /// </summary>
    private bool timeToShowNextAchieve;
    private Transform hideHint;
    private InGameGUI inGameGui;
    /// <summary>
    /// Latches that let each instance read the per-level scores, and add this level's points to the
    /// lifetime total, just once; Start clears both.
    /// </summary>
    private bool recheckPointsInEachLevel;
    private bool recheckTotalPoints;
    /// <summary>
    /// Threshold flags set by RecheckAchieves and read by AchievementMonitor; once true they stay
    /// true for this instance.
    /// </summary>
    private bool a_goldInAllLevels;
    private bool a_platinumInAllLevels;
    private bool a_millionTotalPoints;
    private bool a_10milTotalPoints;
    private bool a_50milTotalPoints;
    private bool a_100milTotalPoints;
    private bool a_10timesCrashed;
    private bool a_100timesCrashed;
    private bool a_1000timesCrashed;
    private bool a_10discsDelivered;
    private bool a_100discsDelivered;
    private bool a_1000discsDelivered;
    /// <summary>
    /// Laser-hit flags are loaded from PlayerPrefs in Start and refreshed when a crash involves
    /// that laser; all three true unlocks achievement 15.
    /// </summary>
    private bool wasRedLaserCollided;
    private bool wasGreenLaserCollided;
    private bool wasBlueLaserCollided;
    private bool a_allLasersCollided;
    /// <summary>
    /// Achievement numbers (1-based) waiting for a popup, in unlock order; WFS removes them.
    /// </summary>
    public List<int> achieveBuffer = new List<int>();
    /// <summary>
    /// Text style (1 to 4) per achievement, indexed by achievement number minus one; starts with
    /// the English values and is swapped by OnChangeLanguage. Example: achievement 20 in German
    /// reads achievePosDE[19] = 4, so ShowAchievement uses textStyleFour.
    /// </summary>
    private int[] achievePos = {1, 1, 3, 3, 1, 1, 3, 3, 3, 3, 1, 1, 1, 1, 2, 2, 3, 1, 3, 3, 3, 1, 1, 3, 1, 1, 3, 3, 3, 3, 3, 3, 3, 1, 1, 3};
    private int[] achievePosEN = {1, 1, 3, 3, 1, 1, 3, 3, 3, 3, 1, 1, 1, 1, 2, 2, 3, 1, 3, 3, 3, 1, 1, 3, 1, 1, 3, 3, 3, 3, 3, 3, 3, 1, 1, 3};
    private int[] achievePosRU = {1, 1, 3, 3, 1, 2, 1, 3, 3, 3, 1, 1, 3, 1, 3, 2, 3, 3, 3, 3, 3, 1, 1, 2, 3, 1, 3, 3, 3, 3, 3, 3, 3, 1, 1, 3};
    private int[] achievePosUA = {1, 1, 3, 3, 1, 2, 3, 3, 3, 3, 1, 1, 3, 1, 3, 2, 3, 3, 3, 3, 3, 1, 1, 2, 3, 2, 3, 3, 3, 3, 3, 3, 3, 1, 3, 3};
    private int[] achievePosDE = {1, 1, 3, 3, 1, 1, 3, 3, 3, 3, 2, 1, 1, 1, 3, 2, 3, 1, 3, 4, 3, 2, 2, 3, 1, 3, 3, 3, 3, 3, 3, 3, 3, 2, 3, 3};
    /// <summary>
    /// localScale values for style numbers 1 to 4, from largest to smallest.
    /// </summary>
    private Vector3 textStyleOne = new Vector3(60.0f, 60.0f, 1.0f);
    private Vector3 textStyleTwo = new Vector3(50.0f, 50.0f, 1.0f);
    private Vector3 textStyleThree = new Vector3(40.0f, 45.0f, 1.0f);
    private Vector3 textStyleFour = new Vector3(37.0f, 42.0f, 1.0f);
    /// <summary>
    /// Popup start position during play; popupObjPoxY2 sits 40 units higher and is used while the
    /// result screen is shown.
    /// </summary>
    private Vector3 popupObjPoxY1 = new Vector3(-600.0f, 95.0f, -3.05f); //Achieve popup Y is at 95 to avoid clash with points text
    private Vector3 popupObjPoxY2 = new Vector3(-600.0f, 135.0f, -3.05f);
    /// <summary>
    /// Saved score per level, index i holding level i + 1, filled by RecheckAchieves.
    /// </summary>
    public float[] levelPoints = new float[21]; //Only 21 levels

    void Start() {
        // Subscribes first and then calls the handler once, so achievePos matches the language
        // already loaded before any popup is shown.
        langMan = LanguageManager.Instance;
        langMan.OnChangeLanguage += OnChangeLanguage;

        OnChangeLanguage(langMan);
        achievePanel = gameObject;
        // The label child and the sibling "Panel INFO" are found by name and cached for
        // ShowAchievement.
        achieveTextObj = transform.Find("_lbl_achieve");
        achieveTextLabel = achieveTextObj.GetComponent<UILabel>();
        hideHint = transform.parent.Find("Panel INFO");

        // InGameGUI on the parent supplies totalPoints for the point checks.
        inGameGui = transform.parent.GetComponent<InGameGUI>();

        //Triggers that needs saving over sessions
        TOTAL_SHIP_CRASHED = PlayerPrefs.GetInt("total_ship_crashed");
        TOTAL_POINTS_GAINED = PlayerPrefs.GetFloat("total_points_gained");
        TOTAL_DISCS_DELIVERED = PlayerPrefs.GetInt("total_discs_delivered");

        recheckPointsInEachLevel = false;
        recheckTotalPoints = false;

        wasRedLaserCollided = PlayerPrefsBase.GetBool("red_laser_collide");
        wasGreenLaserCollided = PlayerPrefsBase.GetBool("green_laser_collide");
        wasBlueLaserCollided = PlayerPrefsBase.GetBool("blue_laser_collide");

        // Resends achievements already unlocked in earlier sessions, if the local user is signed
        // in.
        CheckGooglePlayAchieves();
    }

    //Adjusts achievements based on language
    void OnChangeLanguage(LanguageManager langMan) {
        // Languages other than these four keep whichever table was last assigned, which at start
        // is the English one.
        switch(langMan.LoadedLanguage) {
            case "en": achievePos = achievePosEN;
            break;
            case "ru": achievePos = achievePosRU;
            break;
            case "uk": achievePos = achievePosUA;
            break;
            case "de": achievePos = achievePosDE;
            break;
        }
    }

    void OnDestroy() {
        // Unsubscribes only when a manager exists, so the handler added in Start is not left on
        // it.
        if(LanguageManager.HasInstance) LanguageManager.Instance.OnChangeLanguage -= OnChangeLanguage;
    }

    void Update() {
        // Order matters: popups start for ids queued on the previous frame, then new unlocks are
        // tested, then counters update. A threshold crossed in RecheckAchieves therefore unlocks
        // on the following frame.
        AchievementBuffer();
        AchievementMonitor();
        RecheckAchieves();
    }

    private void AchievementMonitor() {
        // During maintenance, builds whose version differs from the newest skip every unlock
        // check; RecheckAchieves still updates the counters.
        if(ServerConfig.MAINTENANCE && Application.version != ServerConfig.NEWEST_VERSION)
            return;
        
        //ACHIEVEMENT 1 -"Nice Start"-
        //Player crashes first time
        if(!LevelLogic.unlockedAchieves[0] && (Player.shipCrashedTimes == 1)) {
            // Every block below follows the same steps: mark unlockedAchieves[n - 1], queue n, arm
            // the popup, store "achievement_n", save PlayerPrefs and resend all unlocked
            // achievements to Google Play. The leading unlocked test makes each block run at most
            // once.
            LevelLogic.unlockedAchieves[0] = true;
            achieveBuffer.Add(1);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_1", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 13 -"Favorite Color"-
        //Player collecting orange disc
        if(!LevelLogic.unlockedAchieves[12] && (LevelLogic.containersCollected == 1)) {
            LevelLogic.unlockedAchieves[12] = true;
            achieveBuffer.Add(13);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_13", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 25 -"Never Tilted!"-
        //Player does not crash while going with his stats and completed at least level 4
        if(!LevelLogic.unlockedAchieves[24] && (Player.shipCrashedTimes == 0) && InGameGUI.SHOW_RESULT && (Application.loadedLevel >= 4)) {
            // Blocks that test InGameGUI.SHOW_RESULT fire only while the result screen is shown.
            LevelLogic.unlockedAchieves[24] = true;
            achieveBuffer.Add(25);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_25", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 2 -"Can Do"-
        //Player completes 5th level with HARD difficulty
        if(!LevelLogic.unlockedAchieves[1] && (Application.loadedLevel >= 5) && (LevelLogic.difficulty == LevelLogic.DIFFICULTY.HARD) && InGameGUI.SHOW_RESULT) {
            // Application.loadedLevel is the build index of the current scene, so the level tests
            // here compare scene indices.
            LevelLogic.unlockedAchieves[1] = true;
            achieveBuffer.Add(2);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_2", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 14 -"Easy Way"-
        //Player completes 4th level in less than 1 min
        if(!LevelLogic.unlockedAchieves[13] && (Application.loadedLevel >= 3) && InGameGUI.SHOW_RESULT && (LevelLogic.timeSinceStart <= 60)) {
            LevelLogic.unlockedAchieves[13] = true;
            achieveBuffer.Add(14);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_14", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 26 -"Crash'n'dash!"-
        //Player completes a level in less than 20 secs
        if(!LevelLogic.unlockedAchieves[25] && InGameGUI.SHOW_RESULT && (LevelLogic.timeSinceStart <= 20)) {
            // A level finished within 20 seconds at scene index 3 or more also meets the 60-second
            // test above, so both ids can be queued in the same frame.
            LevelLogic.unlockedAchieves[25] = true;
            achieveBuffer.Add(26);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_26", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 3 -"Perfectionist"
        //Player completes any level
        if(!LevelLogic.unlockedAchieves[2] && InGameGUI.SHOW_RESULT) {
            // Any result screen qualifies.
            LevelLogic.unlockedAchieves[2] = true;
            achieveBuffer.Add(3);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_3", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 12 -"Mass Deliverer"-
        //Player completes the last level
        if(!LevelLogic.unlockedAchieves[11] && InGameGUI.SHOW_RESULT && (Application.loadedLevel == 21)) {
            LevelLogic.unlockedAchieves[11] = true;
            achieveBuffer.Add(12);
            timeToShowNextAchieve = true;
            // Besides the achievement flag, stores the "golden_ship" preference.
            PlayerPrefsBase.SetBool("golden_ship", true);
            PlayerPrefsBase.SetBool("achievement_12", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 27 -"Pole Attraction"-
        //Player collides magnetto
        if(!LevelLogic.unlockedAchieves[26] && Player.collideMagnetto) {
            LevelLogic.unlockedAchieves[26] = true;
            achieveBuffer.Add(27);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_27", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 4 -"What is rotation?(RU)"
        //Player collides rotator
        if(!LevelLogic.unlockedAchieves[3] && Player.collideRotator) {
            LevelLogic.unlockedAchieves[3] = true;
            achieveBuffer.Add(4);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_4", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 16 -"Ice Cube"-
        //Player gets 200k points from 4th level on
        if(!LevelLogic.unlockedAchieves[15] && (Application.loadedLevel >= 3) && (inGameGui.totalPoints >= 200000f)) {
            // There is no result-screen test here, so the level's running points are checked every
            // frame from scene index 3 on.
            LevelLogic.unlockedAchieves[15] = true;
            achieveBuffer.Add(16);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_16", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 28 -"Guide of Dark Carralium"-
        //Player gets 250k points from 4th level on
        if(!LevelLogic.unlockedAchieves[27] && (Application.loadedLevel >= 3) && (inGameGui.totalPoints >= 250000f)) {
            LevelLogic.unlockedAchieves[27] = true;
            achieveBuffer.Add(28);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_28", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 5 -"Start In Center"-
        //Player collides starting platform with a container
        if(!LevelLogic.unlockedAchieves[4] && Player.collideStartPlatWithDisc) {
            LevelLogic.unlockedAchieves[4] = true;
            achieveBuffer.Add(5);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_5", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 17 -"Really Perfectionist"-
        //Player restarts a level
        if(!LevelLogic.unlockedAchieves[16] && InGameGUI.restartPressed) {
            // InGameGUI.restartPressed is only read here; this class never resets it.
            LevelLogic.unlockedAchieves[16] = true;
            achieveBuffer.Add(17);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_17", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 29 -"After Gengor"-
        //Player has unlocked 10 achievements
        if(!LevelLogic.unlockedAchieves[28] && (LevelLogic.unlockedAchieves.Where(c => c).Count() >= 10)) {
            // The count includes achievements unlocked earlier in this same pass, since the blocks
            // above have already updated the array.
            LevelLogic.unlockedAchieves[28] = true;
            achieveBuffer.Add(29);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_29", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 6 -"Easy Start"-
        //Player gets 190k points from 6th level on
        if(!LevelLogic.unlockedAchieves[5] && (Application.loadedLevel >= 5) && (inGameGui.totalPoints >= 190000f)) {
            LevelLogic.unlockedAchieves[5] = true;
            achieveBuffer.Add(6);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_6", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 24 -"Key of Golden Time"-
        //Player gets Gold medal in each level
        if(!LevelLogic.unlockedAchieves[23] && a_goldInAllLevels && InGameGUI.SHOW_RESULT) {
            // a_goldInAllLevels is set only by RecheckAchieves on a result screen, which runs
            // after this method, so this fires from the next frame on. Also stores the
            // "golden_key" preference.
            LevelLogic.unlockedAchieves[23] = true;
            achieveBuffer.Add(24);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("golden_key", true);
            PlayerPrefsBase.SetBool("achievement_24", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 30 -"Millionaire"-
        //Player gets more than 1 mil. points
        if(!LevelLogic.unlockedAchieves[29] && a_millionTotalPoints) {
            // a_millionTotalPoints comes from the lifetime total in RecheckAchieves, not from this
            // level's score.
            LevelLogic.unlockedAchieves[29] = true;
            achieveBuffer.Add(30);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_30", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 7 -"Hard Start"-
        //Player reaches scene 11
        if(!LevelLogic.unlockedAchieves[6] && (Application.loadedLevel == 11)) {
            // Fires on entering scene index 11, with no result screen needed.
            LevelLogic.unlockedAchieves[6] = true;
            achieveBuffer.Add(7);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_7", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 19 -"New Start-"
        //Player gets crashed 10 times
        if(!LevelLogic.unlockedAchieves[18] && a_10timesCrashed) {
            LevelLogic.unlockedAchieves[18] = true;
            achieveBuffer.Add(19);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_19", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 31 -"Junk global"-
        //Player gets crashed 100 times
        if(!LevelLogic.unlockedAchieves[30] && a_100timesCrashed) {
            // Crash thresholds are latched from the saved lifetime count. For example, a saved
            // count of 99 plus one more crash reaches 100 and unlocks this on the next frame.
            LevelLogic.unlockedAchieves[30] = true;
            achieveBuffer.Add(31);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_31", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 8 -"Next Start"-
        //Player gets crashed 1000 times
        if(!LevelLogic.unlockedAchieves[7] && a_1000timesCrashed) {
            // Once this unlocks, RecheckAchieves stops counting crashes.
            LevelLogic.unlockedAchieves[7] = true;
            achieveBuffer.Add(8);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_8", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 20 -"Smart Elephant"-
        //Player gets 10mil. points gained among everything he collected
        if(!LevelLogic.unlockedAchieves[19] && a_10milTotalPoints) {
            LevelLogic.unlockedAchieves[19] = true;
            achieveBuffer.Add(20);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_20", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 32 -"Future Mogul"-
        //Player gets 50mil. points gained among everything he collected
        if(!LevelLogic.unlockedAchieves[31] && a_50milTotalPoints) {
            LevelLogic.unlockedAchieves[31] = true;
            achieveBuffer.Add(32);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_32", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 9 -"Illuminary"-
        //Player gets 100mil. points gained among everything he collected
        if(!LevelLogic.unlockedAchieves[8] && a_100milTotalPoints) {
            LevelLogic.unlockedAchieves[8] = true;
            achieveBuffer.Add(9);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_9", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 21 -"Rookie of the Year"-
        //Player gotten 10 orange discs among everything he collected
        if(!LevelLogic.unlockedAchieves[20] && a_10discsDelivered) {
            // Disc thresholds use the lifetime total kept in RecheckAchieves, so containers from
            // earlier sessions count.
            LevelLogic.unlockedAchieves[20] = true;
            achieveBuffer.Add(21);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_21", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 33 -"Unused"
        //Player gotten 100 orange discs among everything he collected
        if(!LevelLogic.unlockedAchieves[32] && a_100discsDelivered) {
            LevelLogic.unlockedAchieves[32] = true;
            achieveBuffer.Add(33);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_33", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 10 -"Delivery Bird"-
        //Player gotten 1000 orange discs among everything he collected
        if(!LevelLogic.unlockedAchieves[9] && a_1000discsDelivered) {
            LevelLogic.unlockedAchieves[9] = true;
            achieveBuffer.Add(10);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_10", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 22 -"Berry Grapes"-
        //Player gotten 4 containers in the same level without any crash
        if(!LevelLogic.unlockedAchieves[21] && (Player.shipCrashedTimes == 0) && (LevelLogic.containersCollected == 4) && InGameGUI.SHOW_RESULT) {
            // The count is tested for exactly 4, so a level ending with 5 or 6 containers matches
            // only the corresponding block below.
            LevelLogic.unlockedAchieves[21] = true;
            achieveBuffer.Add(22);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_22", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 34 -"War of Mushrooms"
        //Player gotten 5 containers in the same level without any crash
        if(!LevelLogic.unlockedAchieves[33] && (Player.shipCrashedTimes == 0) && (LevelLogic.containersCollected == 5) && InGameGUI.SHOW_RESULT) {
            LevelLogic.unlockedAchieves[33] = true;
            achieveBuffer.Add(34);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_34", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 11 -"Perfect Deliverer"
        //Player gotten 6 containers in the same level without any crash
        if(!LevelLogic.unlockedAchieves[10] && (Player.shipCrashedTimes == 0) && (LevelLogic.containersCollected == 6) && InGameGUI.SHOW_RESULT) {
            LevelLogic.unlockedAchieves[10] = true;
            achieveBuffer.Add(11);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_11", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 23 -"Back to Triumph"-
        //Player gotten golden medal in 10 levels
        if(!LevelLogic.unlockedAchieves[22] && (totalGoldMedals >= 10)) {
            // totalGoldMedals and totalPlatMedals are filled by RecheckAchieves on the first
            // result screen this instance sees.
            LevelLogic.unlockedAchieves[22] = true;
            achieveBuffer.Add(23);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_23", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 35 -"Legend Comes Back"-
        //Player gotten platinum medal in 10 levels
        if(!LevelLogic.unlockedAchieves[34] && (totalPlatMedals >= 10)) {
            LevelLogic.unlockedAchieves[34] = true;
            achieveBuffer.Add(35);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_35", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 15 -"Gotcha!"
        //Player collides ALL field walls
        if(!LevelLogic.unlockedAchieves[14] && wasRedLaserCollided && wasGreenLaserCollided && wasBlueLaserCollided) {
            // The laser flags persist across sessions, so the three lasers can be hit in different
            // levels and sessions.
            LevelLogic.unlockedAchieves[14] = true;
            achieveBuffer.Add(15);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("achievement_15", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
        }

        //ACHIEVEMENT 36 -"GG PAX"-
        //Player gotten platinum medal in ALL levels
        if(!LevelLogic.unlockedAchieves[35] && (totalPlatMedals >= 21)) {
            // 21 equals the number of levels read into levelPoints, so every level must hold at
            // least 160000 points. Also stores the "golden_shield" preference.
            LevelLogic.unlockedAchieves[35] = true;
            achieveBuffer.Add(36);
            timeToShowNextAchieve = true;
            PlayerPrefsBase.SetBool("golden_shield", true);
            PlayerPrefsBase.SetBool("achievement_36", true);
            PlayerPrefs.Save();
            CheckGooglePlayAchieves();
		}

		//ACHIEVEMENT 18 -"Always On Top"
		//If time spend in game 60 min or more then getting this achieve
		if (!LevelLogic.unlockedAchieves [17] && ServerConfig.TOTAL_TIME_SPEND >= 60) {
			// Compares ServerConfig.TOTAL_TIME_SPEND with 60 on every frame; no result screen is
			// needed.
			LevelLogic.unlockedAchieves [17] = true;
			achieveBuffer.Add (18);
			timeToShowNextAchieve = true;
			PlayerPrefsBase.SetBool ("achievement_18", true);
			PlayerPrefs.Save ();
			CheckGooglePlayAchieves ();
		}
    }

    //Runs only after an achievement is unlocked (new)
    private void AchievementBuffer() {
        if(timeToShowNextAchieve) {
            // Starts a popup for every id in the queue in one pass. nextAchieveInBuffer ends up
            // holding the last id, which is the one WFS removes when its wait ends.
            foreach(int i in achieveBuffer) {
                nextAchieveInBuffer = i;
                AchievementToShow(nextAchieveInBuffer);
            }
        }
    }

    //Presets and places achievement text in the right place
    private void AchievementToShow(int _achieveToShow) {
        langMan = LanguageManager.Instance;
        achieveToShow = _achieveToShow;
        // The number picks both the style and the text. For example, id 7 uses achievePos[6] and
        // the localized key "AchieveName.7".
        StartCoroutine(ShowAchievement(achievePos[achieveToShow - 1], langMan.GetTextValue("AchieveName." + achieveToShow)));
    }

    private IEnumerator ShowAchievement(int _textStyle, string _achieveText) {
        //Reseting parameters
        // Clearing the flag stops Update from starting the buffer again until WFS sets it.
        timeToShowNextAchieve = false;
        // Style values outside 1 to 4 leave the label scale as it was.
        switch(_textStyle) {
            case 1:
                achieveTextObj.localScale = textStyleOne;
            break;
            case 2:
                achieveTextObj.localScale = textStyleTwo;
            break;
            case 3:
                achieveTextObj.localScale = textStyleThree;
            break;
            case 4:
                achieveTextObj.localScale = textStyleFour;
            break;
        }

        achieveTextLabel.text = _achieveText;
        // Hides the hint panel while the popup shows; this class does not show it again.
        hideHint.gameObject.active = false;

        // During play the popup uses the lower position and the first tween pair; on the result
        // screen it starts 40 units higher and uses the second pair.
        if(!InGameGUI.SHOW_RESULT) {
            achievePanel.transform.localPosition = popupObjPoxY1;
            iTweenEvent.GetEvent(achievePanel, "Start anime").Play();
            iTweenEvent.GetEvent(achievePanel, "Back anime").Play();            
        } else {
            achievePanel.transform.localPosition = popupObjPoxY2;
            iTweenEvent.GetEvent(achievePanel, "Start anime2").Play();
            iTweenEvent.GetEvent(achievePanel, "Back anime2").Play();            
        }

        // WFS runs on its own; this coroutine ends after one frame.
        StartCoroutine(WFS(3f));
        yield return new WaitForEndOfFrame();
    }

    private IEnumerator WFS(float _secToWait) {
        yield return new WaitForSeconds(_secToWait);
        // Removes the id held in nextAchieveInBuffer at this moment; if ids remain, the flag is
        // re-armed so the next Update starts their popups.
        achieveBuffer.Remove(nextAchieveInBuffer);
        if(achieveBuffer.Count > 0)
            timeToShowNextAchieve = true;
    }

    //Manages monitoring private vars
    private void RecheckAchieves() {
        //Recheck each level if they match requirements for medals
        if(InGameGUI.SHOW_RESULT) {
            // Runs once per instance: loads all 21 saved level scores and counts medals. A level
            // with 170000 points adds one to both totalGoldMedals and totalPlatMedals; a level
            // with no saved score reads as 0 and adds to neither.
            if(!recheckPointsInEachLevel) {
                for(int i = 0; i < 21; i++) {
                    levelPoints[i] = PlayerPrefs.GetFloat("total_points_in_lvl_" + (i + 1));
                    // Gold from 100000 points and platinum from 160000, as in the all-levels
                    // checks below.
                    if(levelPoints[i] >= 100000f) {
                        totalGoldMedals++;
                    }
                    if(levelPoints[i] >= 160000f) {
                        totalPlatMedals++;
                    }
                }
                if(levelPoints.All(x => x >= 100000f)) {
                    a_goldInAllLevels = true;
                }
                if(levelPoints.All(x => x >= 160000f)) {
                    a_platinumInAllLevels = true;
                }
                recheckPointsInEachLevel = true;
            }
            if(!recheckTotalPoints) {
                // Adds this level's points to the lifetime total once. Example: a saved 950000
                // plus 60000 gives 1010000, which sets a_millionTotalPoints and unlocks
                // achievement 30 on the next frame.
                TOTAL_POINTS_GAINED += inGameGui.totalPoints;
                PlayerPrefs.SetFloat("total_points_gained", TOTAL_POINTS_GAINED);
                PlayerPrefs.Save();
                if(TOTAL_POINTS_GAINED >= 1000000f) {
                    a_millionTotalPoints = true;
                }
                if(TOTAL_POINTS_GAINED >= 10000000f) {
                    a_10milTotalPoints = true;
                }
                if(TOTAL_POINTS_GAINED >= 50000000f) {
                    a_50milTotalPoints = true;
                }
                if(TOTAL_POINTS_GAINED >= 100000000f) {
                    a_100milTotalPoints = true;
                }
                recheckTotalPoints = true;
            }
        }

        //Player crash actions
        if(Player.playerCrashed) {
            // Crashes are counted only until achievement 8 unlocks, so the lifetime crash count
            // stops growing after that.
            if(!LevelLogic.unlockedAchieves[7]) {
				//Add total count of ship crashes
				TOTAL_SHIP_CRASHED++;
				PlayerPrefs.SetInt("total_ship_crashed", TOTAL_SHIP_CRASHED);
				PlayerPrefs.Save();

				//Reach crash achieves
				if (TOTAL_SHIP_CRASHED >= 10) {
					a_10timesCrashed = true;
				}
				if(TOTAL_SHIP_CRASHED >= 100) {
					a_100timesCrashed = true;
				}
				if (TOTAL_SHIP_CRASHED >= 1000) {
					a_1000timesCrashed = true;
				}
				
            }

            //Checking if all three lasers were collided
            if(!LevelLogic.unlockedAchieves[14]) {
                // Each hit is written to PlayerPrefs and read back into its field, so it is
                // remembered across sessions; this runs only while achievement 15 is locked.
                if(Player.collideRedLaser) {
                    PlayerPrefsBase.SetBool("red_laser_collide", true);
                    PlayerPrefs.Save();
                    wasRedLaserCollided = PlayerPrefsBase.GetBool("red_laser_collide");
                }
                if(Player.collideGreenLaser) {
                    PlayerPrefsBase.SetBool("green_laser_collide", true);
                    PlayerPrefs.Save();
                    wasGreenLaserCollided = PlayerPrefsBase.GetBool("green_laser_collide");
                }
                if(Player.collideBlueLaser) {
                    PlayerPrefsBase.SetBool("blue_laser_collide", true);
                    PlayerPrefs.Save();
                    wasBlueLaserCollided = PlayerPrefsBase.GetBool("blue_laser_collide");
                }
            }
            // Clearing the flag means each crash is handled in one frame only.
            Player.playerCrashed = false;
        }

        //Container collected, reset collecting
        if(Player.newDiscGET) {
            // Moves the pending containersGot into the lifetime total and zeroes it, so the same
            // containers are not added again on a later pickup.
            TOTAL_DISCS_DELIVERED += LevelLogic.containersGot;
            LevelLogic.containersGot = 0;
            PlayerPrefs.SetInt("total_discs_delivered", TOTAL_DISCS_DELIVERED);
            PlayerPrefs.Save();
            if(TOTAL_DISCS_DELIVERED >= 10) {
                a_10discsDelivered = true;
            }
            if(TOTAL_DISCS_DELIVERED >= 100) {
                a_100discsDelivered = true;
            }
            if(TOTAL_DISCS_DELIVERED >= 1000) {
                a_1000discsDelivered = true;
            }
            // Cleared so the pickup is counted once.
            Player.newDiscGET = false;
        }
    }

    //Checks all achieves that also present in Google Play Servies and reports to it
    void CheckGooglePlayAchieves() {
        // Sends a 100% progress report for every unlocked achievement, not only the new one,
        // pairing index i of unlockedAchieves with NGooglePlayServices.ACHIEVE_ID[i]. The callback
        // ignores the result, and nothing is sent while the user is not authenticated.
        if(Social.localUser.authenticated) {
            foreach(bool achieveUnlocked in LevelLogic.unlockedAchieves) {
                if(achieveUnlocked) {
                    Social.ReportProgress(NGooglePlayServices.ACHIEVE_ID[googleAchieveCounter], 100.0f, new Action<bool> ((bool success) => {}));
                }
                googleAchieveCounter++;
            }
            // Reset so the next call starts pairing from the first id again.
            googleAchieveCounter = 0;
        }
    }

    /// <summary>
    /// Medal counts are incremented by RecheckAchieves and compared in AchievementMonitor.
    /// </summary>
    private int totalGoldMedals = 0;
    private int totalPlatMedals = 0;
    /// <summary>
    /// Loop index used only inside CheckGooglePlayAchieves; it is zero between calls.
    /// </summary>
    private int googleAchieveCounter = 0;
}
