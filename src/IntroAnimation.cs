/*
 * Plays a scripted intro: animationObjects[0] moves through named iTween events while two actors'
 * speech balloons fade in and out with localized lines, and then the level in tempLevel is loaded.
 * Start forces 60 fps and starts the first move, the engine-particle poll and the skip-button
 * timer. ShowText uses the shared counter textToShow to choose each line, its text slot, its
 * balloon layout (balloonStyle, which Update reapplies every frame) and per-language font tweaks,
 * and then starts BalloonSmoothShow. LookAround, RoomSpeech and NextCheckPoint chain ShowText
 * calls with waits and iTween events, gated by the speechRoomPart flags. Adding or removing any
 * ShowText call shifts every later line. Both exits, the end of NextCheckPoint and SkipMovie,
 * restore the saved frame rate, update menu and player state and load tempLevel.
 */
using UnityEngine;
using System.Collections;

public class IntroAnimation : MonoBehaviour {
    
    /// <summary>
    /// The level index loaded when the intro ends by either exit. Because it is static, it holds
    /// whatever value was last assigned before this scene.
    /// </summary>
    public static int tempLevel;

    public GameObject[] animationObjects;
    public GameObject engineParticles;
    /// <summary>
    /// balloonText, balloonAlphas and talkingObjects are parallel arrays indexed by the slot passed
    /// to BalloonSmoothShow. Slot 0 takes player-layout lines, slot 1 king-layout lines, and slots
    /// 2 and 3 one line each, so each array needs at least four entries.
    /// </summary>
    public UILabel[] balloonText;
    public UIPanelAlpha[] balloonAlphas;
    public GameObject[] talkingObjects;
    bool crossroadLook;
    /// <summary>
    /// Element 0 is positioned, element 1 is positioned and scaled, and element 2 is positioned and
    /// carries the IntroFontChange used for font tweaks. kingBalloon uses the same layout.
    /// </summary>
    public Transform[] playerBalloon;
    public Transform[] kingBalloon;
    /// <summary>
    /// These gate the blocks of RoomSpeech and NextCheckPoint. Start sets part 1, and
    /// NextCheckPoint moves the flags along as it runs.
    /// </summary>
    bool speechRoomPart1, speechRoomPart2, speechRoomPart3;
    public GameObject skipButton;
    public GameObject teleportAnime;

    /// <summary>
    /// The 1-based number of the next dialogue line. Line n reads introDialogsBase[n - 1]. ShowText
    /// reads the counter and then increments it, and BalloonSmoothShow compares it with 8.
    /// </summary>
    int textToShow = 1;
    /// <summary>
    /// The layout chosen by the last line that set one. It starts at 1, so a player layout is in
    /// place before any text appears.
    /// </summary>
    int balloonStyle = 1;

    SmartLocalization.LanguageManager langMan;

    IntroFontChange playerFont;
    IntroFontChange kingFont;

    /// <summary>
    /// The frame rate in force before the intro. Both exits put it back.
    /// </summary>
    int tempFPS;
    int tempText;

    void Awake()
    {
        // The component is added only when the game hasn't started. ShowText reads the static
        // NLocExtention.introDialogsBase in either case.
        if(!ServerConfig.GAME_STARTED)
            gameObject.AddComponent<NLocExtention>();    // add the extension component to your game
    }

	// Use this for initialization
	void Start () {
        // Saved before forcing 60, so that SkipMovie and the end of NextCheckPoint can restore it.
        tempFPS = Application.targetFrameRate;
        Application.targetFrameRate = 60;

        SoundEngine.soundManager[10] = true;

        // Element 2 of each balloon holds the text scale that the per-language tweaks in ShowText
        // adjust.
        playerFont = playerBalloon[2].GetComponent<IntroFontChange>();
        kingFont = kingBalloon[2].GetComponent<IntroFontChange>();

        StartCoroutine(StartToMoveShip());
        // The particles start hidden, and EnginePlay first checks them 0.2 s later.
        engineParticles.gameObject.active = false;
        StartCoroutine(EnginePlay());

        // Every balloon starts fully transparent. BalloonSmoothShow fades up from 0 and sets 0
        // again when it finishes.
        foreach (UIPanelAlpha a in balloonAlphas)
        {
            a.alpha = 0;
        }

        // Lets the first NextCheckPoint call take its part 1 branch.
        speechRoomPart1 = true;

        langMan = SmartLocalization.LanguageManager.Instance;

        // The skip timer starts together with the intro, so the button appears 10 s after Start
        // however far the dialogue has got.
        StartCoroutine(ShowSkipButton());

        
	}

    void Update()
    {
        // The layout is reapplied on every frame, so a balloonStyle change made by ShowText shows
        // up on the next frame.
        ActorBallonTransform();
    }

    /// <summary>
    /// Waits 1.1 s, starts the CP_1 move, then sets music flag 1 one second later, which is 2.1 s
    /// after Start.
    /// </summary>
    IEnumerator StartToMoveShip()
    {
        yield return new WaitForSeconds(1.1f);
        iTweenEvent.GetEvent(animationObjects[0], "CP_1").Play();
        yield return new WaitForSeconds(1f);
        SoundEngine.musicManager[1] = true;
    }

    /// <summary>
    /// Polls five times a second for as long as the component runs. The particles are shown while
    /// any iTween is running on animationObjects[0] and hidden otherwise, so they follow every move
    /// with up to 0.2 s of lag.
    /// </summary>
    IEnumerator EnginePlay()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.2f);
            if (iTween.Count(animationObjects[0]) > 0)
            {
                engineParticles.gameObject.active = true;
            }
            else
            {
                engineParticles.gameObject.active = false;
            }
        }
    }

    /// <summary>
    /// Each style places one actor's balloon. Styles 1, 2, 6, 8, 11 and 14 move the player balloon
    /// and the other styles move the king balloon, so the other actor's balloon stays where its
    /// last style put it. Values outside 1 to 15 change nothing. The two-argument Vector3 used for
    /// the element 1 scale sets z to 0.
    /// </summary>
    void ActorBallonTransform()
    {
        switch (balloonStyle)
        {
            case 1:
                playerBalloon[0].localPosition = new Vector3(-61, 83, playerBalloon[0].localPosition.z);
                playerBalloon[1].localPosition = new Vector3(10.3f, -6.9f, playerBalloon[0].localPosition.z);
                playerBalloon[1].localScale = new Vector3(50, 25);
                playerBalloon[2].localPosition = new Vector3(13.1f, -7.6f, playerBalloon[2].localPosition.z);
                break;
            case 2:
                playerBalloon[0].localPosition = new Vector3(-137.5f, 115, playerBalloon[0].localPosition.z);
                playerBalloon[1].localPosition = new Vector3(27.1f, -12, playerBalloon[0].localPosition.z);
                playerBalloon[1].localScale = new Vector3(84.3f, 34.4f);
                playerBalloon[2].localPosition = new Vector3(32.3f, -11.7f, playerBalloon[2].localPosition.z);
                break;
            case 3:
                kingBalloon[0].localPosition = new Vector3(-138.8f, 66.2f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(24.8f, -9.8f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale= new Vector3(71.1f, 34.4f);
                kingBalloon[2].localPosition = new Vector3(27.6f, -8.1f, playerBalloon[2].localPosition.z);
                break;
            case 4:
                kingBalloon[0].localPosition = new Vector3(-162.7f, 66.2f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(27.3f, -9.8f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(76.1f, 34.4f);
                kingBalloon[2].localPosition = new Vector3(31.9f, -8.1f, playerBalloon[2].localPosition.z);
                break;
            case 5:
                kingBalloon[0].localPosition = new Vector3(-227.4f, 66.2f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(37.1f, -9.8f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(96.3f, 34.4f);
                kingBalloon[2].localPosition = new Vector3(43.6f, -8.1f, playerBalloon[2].localPosition.z);
                break;
            case 6:
                playerBalloon[0].localPosition = new Vector3(-559.7f, -112.8f, playerBalloon[0].localPosition.z);
                playerBalloon[1].localPosition = new Vector3(8.6f, -17.9f, playerBalloon[0].localPosition.z);
                playerBalloon[1].localScale = new Vector3(46.6f, 47.3f);
                playerBalloon[2].localPosition = new Vector3(12.7f, -17f, playerBalloon[2].localPosition.z);
                break;
            case 7:
                kingBalloon[0].localPosition = new Vector3(-318f, 146.2f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(49.4f, -17.4f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(121.2f, 50.3f);
                kingBalloon[2].localPosition = new Vector3(55.7f, -15.9f, playerBalloon[2].localPosition.z);
                break;
            case 8:
                playerBalloon[0].localPosition = new Vector3(-495.1f, 3, playerBalloon[0].localPosition.z);
                playerBalloon[1].localPosition = new Vector3(22.1f, -17.9f, playerBalloon[0].localPosition.z);
                playerBalloon[1].localScale = new Vector3(74.8f, 47.3f);
                playerBalloon[2].localPosition = new Vector3(27.3f, -17, playerBalloon[2].localPosition.z);               
                break;
            case 9:
                kingBalloon[0].localPosition = new Vector3(-342.6f, 146.2f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(53.5f, -17.4f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(128.7f, 50.3f);
                kingBalloon[2].localPosition = new Vector3(61.8f, -15.9f, playerBalloon[2].localPosition.z);
                break;
            case 10:
                kingBalloon[0].localPosition = new Vector3(-464.9f, 125.8f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(70.2f, -16.1f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(166.2f, 46.6f);
                kingBalloon[2].localPosition = new Vector3(78.7f, -15.5f, playerBalloon[2].localPosition.z);
                break;
            case 11:
                playerBalloon[0].localPosition = new Vector3(-600, -42.7f, playerBalloon[0].localPosition.z);
                playerBalloon[1].localPosition = new Vector3(45, -10.1f, playerBalloon[0].localPosition.z);
                playerBalloon[1].localScale = new Vector3(120.6f, 31);
                playerBalloon[2].localPosition = new Vector3(52.9f, -9.5f, playerBalloon[2].localPosition.z);
                break;
            case 12:
                kingBalloon[0].localPosition = new Vector3(-245.1f, 122.5f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(38.9f, -16.2f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(99.9f, 46.9f);
                kingBalloon[2].localPosition = new Vector3(45.6f, -15.4f, playerBalloon[2].localPosition.z);
                break;
            case 13:
                kingBalloon[0].localPosition = new Vector3(-225.1f, 122.5f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(34.9f, -15.4f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(91.6f, 45.3f);
                kingBalloon[2].localPosition = new Vector3(40.7f, -15.4f, playerBalloon[2].localPosition.z);
                break;
            case 14:
                playerBalloon[0].localPosition = new Vector3(-552.9f, 5, playerBalloon[0].localPosition.z);
                playerBalloon[1].localPosition = new Vector3(35.8f, -18.8f, playerBalloon[0].localPosition.z);
                playerBalloon[1].localScale = new Vector3(102.4f, 48.3f);
                playerBalloon[2].localPosition = new Vector3(43.0f, -18.3f, playerBalloon[2].localPosition.z);  
                break;               
            case 15:
                kingBalloon[0].localPosition = new Vector3(-192.2f, 37.4f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localPosition = new Vector3(31, -6.2f, playerBalloon[0].localPosition.z);
                kingBalloon[1].localScale = new Vector3(83.9f, 26.1f);
                kingBalloon[2].localPosition = new Vector3(35.8f, -7, playerBalloon[2].localPosition.z);
                break;
        }
    }

    /// <summary>
    /// Shows dialogue line textToShow and advances the counter. Each case writes
    /// introDialogsBase[textToShow - 1] into a slot, may pick a layout and adjust a font for some
    /// loaded languages, and then starts BalloonSmoothShow with the slot and a hold time. There is
    /// no default case, so calls past 21 only increment the counter.
    /// </summary>
    void ShowText()
    {
        switch (textToShow)
        {
            case 1:
                balloonStyle = 1; balloonText[0].text = NLocExtention.introDialogsBase[0];
                StartCoroutine(BalloonSmoothShow(0, 2));
                // Set after the fade coroutine has started, which is fine because that balloon
                // checks the flag only after its fade-in, its 2 s hold and its fade-out.
                crossroadLook = true;
                break;                
            case 2:
                balloonStyle = 2; balloonText[0].text = NLocExtention.introDialogsBase[1];                
                StartCoroutine(BalloonSmoothShow(0, 2));                
                break;

            case 3:
                balloonStyle = 3; balloonText[1].text = NLocExtention.introDialogsBase[2];
                StartCoroutine(BalloonSmoothShow(1, 1));
                break;
            case 4:
                balloonStyle = 4; balloonText[1].text = NLocExtention.introDialogsBase[3];
                StartCoroutine(BalloonSmoothShow(1, 1));
                break;
            case 5: balloonText[2].text = NLocExtention.introDialogsBase[4];
                StartCoroutine(BalloonSmoothShow(2, 2));
                break;
            case 6:
                balloonStyle = 5; balloonText[1].text = NLocExtention.introDialogsBase[5];
                if (langMan.LoadedLanguage == "en-PH")
                {
                    kingFont.MinusPixels(2);
                }
                // The 0.5 s hold is the shortest of all the lines. The others range from 1 s to 3
                // s.
                StartCoroutine(BalloonSmoothShow(1, 0.5f));
                break;            
            case 7:
                balloonStyle = 3; balloonText[1].text = NLocExtention.introDialogsBase[6];
                StartCoroutine(BalloonSmoothShow(1, 1));
                break;
            case 8:                
                balloonStyle = 3; balloonText[1].text = NLocExtention.introDialogsBase[7];
                StartCoroutine(BalloonSmoothShow(1, 1));
                break;
            case 9:
                balloonStyle = 6; balloonText[0].text = NLocExtention.introDialogsBase[8];
                StartCoroutine(BalloonSmoothShow(0, 2));
                break;
            case 10:
                balloonStyle = 7; balloonText[1].text = NLocExtention.introDialogsBase[9];

                if (langMan.LoadedLanguage == "de")
                {
                    playerFont.MinusPixels(1);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                    playerFont.MinusPixels(2);
                }
                else if (langMan.LoadedLanguage == "en-PH")
                {
                    playerFont.MinusPixels(2);
                }

                // A 3 s hold keeps the balloon up for at least 3.35 s, because the fade-in takes
                // about 0.1 s and the fade-out about 0.25 s.
                StartCoroutine(BalloonSmoothShow(1, 3));
                break;
            case 11:
                balloonStyle = 8; balloonText[0].text = NLocExtention.introDialogsBase[10];
                if(langMan.LoadedLanguage == "de")
                {
                    kingFont.MinusPixels(2);                    
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                    kingFont.MinusPixels(2);
                }
                else if (langMan.LoadedLanguage == "uk")
                {
                    playerFont.MinusPixels(2);
                }
                StartCoroutine(BalloonSmoothShow(0, 2));
                break;
            case 12:
                balloonStyle = 9; balloonText[1].text = NLocExtention.introDialogsBase[11];
                if(langMan.LoadedLanguage == "de")
                {
                        
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                    kingFont.PlusPixels(1);
                }
                else if (langMan.LoadedLanguage == "uk")
                {
                    kingFont.MinusPixels(2);
                }
                StartCoroutine(BalloonSmoothShow(1, 3));
                break;
            case 13:
                balloonStyle = 9; balloonText[1].text = NLocExtention.introDialogsBase[12];
                if(langMan.LoadedLanguage == "de")
                {
                    kingFont.PlusPixels(2);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                    kingFont.PlusPixels(1);
                }
                else if (langMan.LoadedLanguage == "uk")
                {
                    kingFont.PlusPixels(2);
                }
                else if (langMan.LoadedLanguage == "en-PH")
                {
                    kingFont.MinusPixels(1);
                }
                StartCoroutine(BalloonSmoothShow(1, 3));           
                break;
            case 14:
                balloonStyle = 10; balloonText[1].text = NLocExtention.introDialogsBase[13];
                if (langMan.LoadedLanguage == "de")
                {
                    kingFont.MinusPixels(2);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                    kingFont.MinusPixels(1);
                }
                else if (langMan.LoadedLanguage == "uk")
                {
                    kingFont.MinusPixels(1);
                }
                StartCoroutine(BalloonSmoothShow(1, 3));
                break;
            case 15:
                balloonStyle = 11; balloonText[0].text = NLocExtention.introDialogsBase[14];
                if (langMan.LoadedLanguage == "de")
                {
                    playerFont.MinusPixels(4);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                }
                StartCoroutine(BalloonSmoothShow(0, 2));
                break;
            case 16:
                balloonStyle = 3; balloonText[1].text = NLocExtention.introDialogsBase[15];
                if (langMan.LoadedLanguage == "de")
                {
                    kingFont.PlusPixels(2);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                    kingFont.MinusPixels(2);
                }
                else if (langMan.LoadedLanguage == "uk")
                {
                    kingFont.MinusPixels(2);
                }
                StartCoroutine(BalloonSmoothShow(1, 1));
                break;
            case 17:
                balloonStyle = 12; balloonText[1].text = NLocExtention.introDialogsBase[16];
                if (langMan.LoadedLanguage == "de")
                {
                    kingFont.MinusPixels(4);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                }
                StartCoroutine(BalloonSmoothShow(1, 2));
                break;
            case 18:
                balloonStyle = 13; balloonText[1].text = NLocExtention.introDialogsBase[17];
                if (langMan.LoadedLanguage == "de")
                {
                    kingFont.PlusPixels(4);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                }
                StartCoroutine(BalloonSmoothShow(1, 2));
                break;
            case 19:
                balloonText[3].text = NLocExtention.introDialogsBase[18];
                StartCoroutine(BalloonSmoothShow(3, 2));
                break;
            case 20:
                balloonStyle = 14; balloonText[0].text = NLocExtention.introDialogsBase[19];
                if (langMan.LoadedLanguage == "de")
                {
                    playerFont.PlusPixels(2);
                }
                else if (langMan.LoadedLanguage == "uk")
                {
                    playerFont.MinusPixels(2);
                }
                StartCoroutine(BalloonSmoothShow(0, 2));
                break;
            case 21:
                balloonStyle = 15; balloonText[1].text = NLocExtention.introDialogsBase[20];
                if (langMan.LoadedLanguage == "de")
                {
                    kingFont.MinusPixels(4);
                }
                else if (langMan.LoadedLanguage == "ru")
                {
                }
                StartCoroutine(BalloonSmoothShow(1, 1));
                break;
        }
        // Incremented after the coroutine has started but before it first resumes. When
        // BalloonSmoothShow checks textToShow after its fade-in, it therefore sees the number of
        // the following line.
        ++textToShow;
    }

    /// <summary>
    /// Fades a slot's balloon in, holds it for _timeToShow seconds, fades it out and deactivates
    /// it. Each WaitForSeconds lasts at least one frame, so at 60 fps the fade-in takes closer to
    /// 0.17 s than 0.1 s.
    /// </summary>
    IEnumerator BalloonSmoothShow(int _whoseBalloonToShow, float _timeToShow)
    {
        // About 10 steps of +0.1 with 0.01 s waits. Float error can leave the value just under 1,
        // which adds one more step; the line after the loop then clamps it.
        while (balloonAlphas[_whoseBalloonToShow].alpha < 1)
        {                      
            balloonAlphas[_whoseBalloonToShow].transform.gameObject.active = true;
            balloonAlphas[_whoseBalloonToShow].alpha += 0.1f;
            // Toggling on each step makes the speaker flicker while the balloon appears. The line
            // after the loop always leaves the speaker hidden.
            talkingObjects[_whoseBalloonToShow].gameObject.active = !talkingObjects[_whoseBalloonToShow].gameObject.active;
            yield return new WaitForSeconds(0.01f);
        }
        balloonAlphas[_whoseBalloonToShow].alpha = 1;
        talkingObjects[_whoseBalloonToShow].gameObject.active = false;
        if(textToShow == 8)
        {
            animationObjects[1].gameObject.active = true;
            SoundEngine.soundManager[8] = true;
        }
        yield return new WaitForSeconds(_timeToShow);
        // 0.2 per 0.05 s means about 5 steps, roughly a quarter of a second. Going below zero is
        // clamped after the loop.
        while(balloonAlphas[_whoseBalloonToShow].alpha > 0)
        {
            balloonAlphas[_whoseBalloonToShow].alpha -= 0.2f;
            yield return new WaitForSeconds(0.05f);
        }
        balloonAlphas[_whoseBalloonToShow].alpha = 0;
        // Leaves the balloon inactive at alpha 0, which is the state the next show of this slot
        // starts from.
        balloonAlphas[_whoseBalloonToShow].transform.gameObject.active = false;
        
        if (crossroadLook){
            StartCoroutine(LookAround());            
        }        
    }

    IEnumerator LookAround()
    {
        crossroadLook = false;
        iTweenEvent.GetEvent(animationObjects[0], "LookLeft").Play();
        yield return new WaitForSeconds(1);
        iTweenEvent.GetEvent(animationObjects[0], "LookUp").Play();
        ShowText();
        yield return new WaitForSeconds(1);
        iTweenEvent.GetEvent(animationObjects[0], "LookRight").Play();
        yield return new WaitForSeconds(1);
        iTweenEvent.GetEvent(animationObjects[0], "LookUpAgain").Play();
        iTweenEvent.GetEvent(animationObjects[0], "CP_2").Play();
    }

    IEnumerator RoomSpeech()
    {
        if (speechRoomPart1)
        {
            yield return new WaitForSeconds(0.1f);
            ShowText();
            yield return new WaitForSeconds(2);
            ShowText();
            yield return new WaitForSeconds(2);
            ShowText();
            yield return new WaitForSeconds(2);
            iTweenEvent.GetEvent(animationObjects[0], "LookDown").Play();
        }
        if (speechRoomPart2)
        {
            ShowText();
            yield return new WaitForSeconds(2);
            ShowText();
        }
    }

    IEnumerator NextCheckPoint()
    {
        // The first call moves the flags from part 1 to part 2 before starting RoomSpeech, which
        // shows its part 2 steps at once and 2 s later, and CP_3. This call then falls through
        // into the part 2 block, which clears part 2 and later sets part 3, and so goes on into
        // the part 3 block: LookDown, the only caller, plays once.
        if (speechRoomPart1)
        {
            speechRoomPart1 = false;
            speechRoomPart2 = true;
            StartCoroutine(RoomSpeech());
            // CP_3 starts in the same frame as RoomSpeech's first line, because StartCoroutine
            // runs RoomSpeech up to its first wait before returning.
            iTweenEvent.GetEvent(animationObjects[0], "CP_3").Play();
        }
        if (speechRoomPart2)
        {
            speechRoomPart2 = false;
            // RoomSpeech keeps running alongside this block: its second line comes 2 s after this
            // call, and this block's first line comes 4 s after.
            yield return new WaitForSeconds(4);
            ShowText();
            yield return new WaitForSeconds(1);
            iTweenEvent.GetEvent(animationObjects[0], "LookUpLast").Play();
            yield return new WaitForSeconds(1);
            ShowText();
            yield return new WaitForSeconds(1);
            ShowText();
            // Set just before the check below, so the same call carries straight on into part 3.
            speechRoomPart3 = true;
        }

        if (speechRoomPart3)
        {
            speechRoomPart3 = false;
            // From here, ten lines are shown over 28.5 s of waits before the teleport starts.
            iTweenEvent.GetEvent(animationObjects[0], "CP_2_again").Play();
            yield return new WaitForSeconds(3);

            ShowText();
            yield return new WaitForSeconds(1);
            ShowText();
            yield return new WaitForSeconds(4);
            ShowText();
            yield return new WaitForSeconds(4);
            ShowText();
            yield return new WaitForSeconds(4);
            ShowText();
            yield return new WaitForSeconds(3);
            ShowText();
            yield return new WaitForSeconds(2);
            ShowText();
            yield return new WaitForSeconds(3);
            ShowText();
            yield return new WaitForSeconds(3);
            ShowText();
            yield return new WaitForSeconds(1);
            ShowText();
            yield return new WaitForSeconds(0.5f);

            // The teleport effect and sound flag 9 come first, and the main object is hidden 0.3 s
            // later.
            teleportAnime.gameObject.active = true;
            SoundEngine.soundManager[9] = true;

            yield return new WaitForSeconds(0.3f);

            animationObjects[0].gameObject.active = false;

            yield return new WaitForSeconds(3);

            // One more line appears 3 s after the object disappears, then the same state changes
            // as SkipMovie follow. The level loads 3 s after that, so the last line has time to
            // show.
            ShowText();
            MainMenu.IN_MENU = false;
            // An UPGRADE state is left as it is, and any other state becomes PLAY.
            if (Player.state != Player.STATE.UPGRADE)
                Player.state = Player.STATE.PLAY;
            Application.targetFrameRate = tempFPS;
            yield return new WaitForSeconds(3);
            Application.LoadLevel(tempLevel);
        }
    }

    /// <summary>
    /// Leaves the intro at once with the same menu, player-state and frame-rate changes as the end
    /// of NextCheckPoint.
    /// </summary>
    void SkipMovie()
    {
        MainMenu.IN_MENU = false;
        if (Player.state != Player.STATE.UPGRADE)
            Player.state = Player.STATE.PLAY;
        Application.targetFrameRate = tempFPS;

        Application.LoadLevel(tempLevel);
    }

    /// <summary>
    /// Activates the skip button 10 s after Start and plays its SkipMovie iTween event.
    /// </summary>
    IEnumerator ShowSkipButton()
    {
        yield return new WaitForSeconds(10);
        skipButton.gameObject.active = true;
        iTweenEvent.GetEvent(skipButton, "SkipMovie").Play();
    }
}
