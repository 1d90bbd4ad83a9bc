/*
 * Plays a scripted outro: an actor (animationObjects[0]) teleports in, follows iTween paths,
 * trades timed speech balloons, explodes, and the scene ends on a TV effect before a scene load.
 * Start saves the frame-rate target, forces 60 and launches three coroutines: the skip-button
 * timer, the opening script and an engine-particle watcher. Later stages are separate coroutines,
 * and RipShip starts when Update sees GetTrigger.ripShip. All of them advance one shared dialogue
 * counter through ShowText, so the order of their calls fixes which balloon appears. Both exits
 * restore the saved frame rate before loading.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class OutroAnime : MonoBehaviour {
	
	/// <summary>
	/// Only element 0 is used: the actor whose iTween events drive the script and whose running
	/// tweens switch the engine particles.
	/// </summary>
	public GameObject[] animationObjects;
	public GameObject engineParticles;
	/// <summary>
	/// Renderer-based balloons that ShowText indexes 0–24. Each needs a Renderer whose material
	/// alpha can be faded.
	/// </summary>
	public GameObject[] BALLOONS;
	/// <summary>
	/// Start makes every panel transparent. Only element 2 is faded afterwards, framing the typed
	/// info text.
	/// </summary>
	public UIPanelAlpha[] balloonAlphas;
	/// <summary>
	/// The speaker blinked during a balloon's fade-in, picked by talkingActorNumber, so it needs
	/// elements 0 and 1.
	/// </summary>
	public GameObject[] talkingObjects;
	private int talkingActorNumber;
	public GameObject skipButton;
	public GameObject teleportAnime;
	public GameObject infoTextObject;
	public UILabel infoLabel;
	public GameObject camera2D;
	public Transform explosionPrefab;
	public GameObject tvEnding;
	public EilosEngine eilosEngine;
	/// <summary>
	/// 1-based position in the dialogue. Each ShowText call consumes one entry.
	/// </summary>
	private int textToShow = 1;
	private int balloonStyle = 1;
	/// <summary>
	/// The frame-rate target in force before the outro, put back by GotoMenu and SkipMovie.
	/// </summary>
	private int tempFPS;
	
	void Start()
	{
		tempFPS = Application.targetFrameRate;
		Application.targetFrameRate = 60;
		MenuButtons.menuMusic = true;
		
		// The actor stays hidden until the teleport effect, and the particles stay off until
		// EnginePlay sees a running tween.
		animationObjects[0].gameObject.SetActive(false);
		engineParticles.gameObject.SetActive(false);
		
		foreach(UIPanelAlpha balloonItem in balloonAlphas)
		{
			balloonItem.alpha = 0.0f;
		}
		
		StartCoroutine(ShowSkipButton());
		StartCoroutine(ShowPlayerAndStartSpeech());
		StartCoroutine(EnginePlay());
	}
	
	
	void Update()
	{
		if(GetTrigger.ripShip)
		{
			// Clearing the flag first means one setting of it produces one explosion sequence.
			GetTrigger.ripShip = false;
			StartCoroutine(RipShip());
		}	
	}
	
	/*   IEnumerators   */
	
	IEnumerator ShowPlayerAndStartSpeech()
	{
		// Teleport effect at 2 s, actor visible 0.5 s later, then dialogue entries 1 and 2 before
		// the first path, CP_1.
		yield return new WaitForSeconds(2.0f);
		
		// SHOW PLAYER 1
		teleportAnime.gameObject.SetActive(true);
		SoundEngine.soundManager[9] = true; // TELEPORT
		yield return new WaitForSeconds(0.5f); 
		animationObjects[0].gameObject.SetActive(true);
		yield return new WaitForSeconds(2.0f);
		
		ShowText();
		yield return new WaitForSeconds(3.0f);
		
		ShowText();
		yield return new WaitForSeconds(2.5f);
		iTweenEvent.GetEvent(animationObjects[0],"CP_1").Play();
		
		// DELIVER CONTAINER
		yield return new WaitForSeconds(2.0f);
		iTweenEvent.GetEvent(animationObjects[0],"LookUp").Play();
		
		yield return new WaitForSeconds(1.0f);
		iTweenEvent.GetEvent(animationObjects[0],"MoveDown").Play();
		yield return new WaitForSeconds(1.0f);
		PlayerAI.obj = PlayerAI.OBJ.DROP_CONTAINER; // DROP CONTAINER!
		SoundEngine.soundManager[1] = true; // BOLT!
		
		yield return new WaitForSeconds(1.0f);
		
		// Fades in at 0.1 every 0.05 s, about half a second, then clamps to exactly 1.
		while(balloonAlphas[2].alpha < 1.0f)
		{
			balloonAlphas[2].transform.gameObject.SetActive(true);
			balloonAlphas[2].alpha += 0.1f;
			yield return new WaitForSeconds(0.05f);	
		}
		
		balloonAlphas[2].alpha = 1.0f;
		yield return new WaitForSeconds(0.5f);
		
		infoLabel.gameObject.SetActive(false);
		// Lines OutroTyping.1–4 appear 3, 3 and 4 s apart, and the last is held 3 s before the
		// panel fades out at 0.2 per step.
		infoLabel.text = LanguageManager.Instance.GetTextValue("OutroTyping.1");
		infoLabel.gameObject.SetActive(true);
		infoTextObject.AddComponent<TypewriterEffect>();
		
		yield return new WaitForSeconds(3.0f);
		infoTextObject.AddComponent<TypewriterEffect>();
		infoLabel.gameObject.SetActive(false);
		infoLabel.text = LanguageManager.Instance.GetTextValue("OutroTyping.2");
		infoLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds(3.0f);
		infoTextObject.AddComponent<TypewriterEffect>();
		infoLabel.gameObject.SetActive(false);
		infoLabel.text = LanguageManager.Instance.GetTextValue("OutroTyping.3");
		infoLabel.gameObject.SetActive(true);
		yield return new WaitForSeconds(4.0f);
		infoTextObject.AddComponent<TypewriterEffect>();
		infoLabel.gameObject.SetActive(false);
		infoLabel.text = LanguageManager.Instance.GetTextValue("OutroTyping.4");
		infoLabel.gameObject.SetActive(true);
		
		yield return new WaitForSeconds(3.0f);
		
		while(balloonAlphas[2].alpha > 0.0f)
		{
			balloonAlphas[2].alpha -= 0.2f;
			yield return new WaitForSeconds(0.05f);	
		}
		
		balloonAlphas[2].alpha = 0.0f;
		
		yield return new WaitForSeconds(0.5f);

		// PromoFin reads this counter and starts its door sequence when it equals 1.
		LevelLogic.containersCollected++;
		yield return new WaitForSeconds(0.5f);
		iTweenEvent.GetEvent(animationObjects[0],"CP_2").Play();
		
		yield return new WaitForSeconds(0.5f);
		iTweenEvent.GetEvent(animationObjects[0],"LookLeft").Play();
		
		yield return new WaitForSeconds(1.0f);
		iTweenEvent.GetEvent(animationObjects[0],"CP_3").Play();
		
		yield return new WaitForSeconds(0.5f);
		iTweenEvent.GetEvent(animationObjects[0],"LookLeftAgain").Play();
		
		yield return new WaitForSeconds(2.0f);
		iTweenEvent.GetEvent(animationObjects[0],"CP_4").Play();
	}
	
	IEnumerator TalkToSuperComp()
	{
		// Triggers OutroAction on eilosEngine, shows the next four dialogue entries (3–6 when run
		// after the opening), then plays RotToSC.
		yield return new WaitForSeconds(1.0f);
		
		//SUPER COMPUTER EFFECT
		eilosEngine.SendMessage("OutroAction");
		
		ShowText();
		yield return new WaitForSeconds(5.0f);
		
		ShowText();
		yield return new WaitForSeconds(2.0f);
		
		ShowText();
		yield return new WaitForSeconds(2.0f);
		
		ShowText();
		yield return new WaitForSeconds(2.0f);
		
		iTweenEvent.GetEvent(animationObjects[0],"RotToSC").Play();
	}
	
	IEnumerator TalkToSCafterRot()
	{
		// Fourteen ShowText calls, entries 7–20 in sequence. RotToRIP starts while the last two
		// show, and CP_5 ends the stage.
		ShowText();
		yield return new WaitForSeconds(5.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(5.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(4.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(5.0f);
		
		//SUPER COMPUTER
		eilosEngine.SendMessage("OutroAction");
		
		yield return new WaitForSeconds(3.0f);
		
		iTweenEvent.GetEvent(animationObjects[0],"RotToRIP").Play();
		
		ShowText();
		yield return new WaitForSeconds(2.0f);
		
		ShowText();
		yield return new WaitForSeconds(3.0f);
		iTweenEvent.GetEvent(animationObjects[0],"CP_5").Play();
	}
	
	
	IEnumerator RipShip()
	{
		// The explosion spawns at the hidden actor's position, 1 unit lower on z. The final five
		// entries (21–25) follow 5 s later, then ShowStaticTV.
		animationObjects[0].gameObject.SetActive(false);
		SoundEngine.soundManager[2] = true; // EXPLOSION
		Instantiate(explosionPrefab, new Vector3(animationObjects[0].transform.position.x,animationObjects[0].transform.position.y,animationObjects[0].transform.position.z-1f), animationObjects[0].transform.rotation);
		
		iTweenEvent.GetEvent(camera2D,"Camera Shaking").Play();
		
		yield return new WaitForSeconds(5.0f);
		
		eilosEngine.SendMessage("OutroAction");
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(4.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowText();
		yield return new WaitForSeconds(3.0f);
		ShowStaticTV();
	}
	
	IEnumerator GotoMenu()
	{
		yield return new WaitForSeconds(2.0f);
		Application.targetFrameRate = tempFPS;
		// Loads build index 0 after the 2-second TV effect.
		Application.LoadLevel(0);
	}


	void ShowStaticTV()
	{
		// Needs an object named "LevelLogic" with at least two AudioSources; the second one is
		// stopped.
		AudioSource[] musicASourse = GameObject.Find("LevelLogic").GetComponents<AudioSource>();
		musicASourse[1].Stop();
		tvEnding.gameObject.SetActive(true);
		SoundEngine.soundManager[11] = true; // TV SWITCH
		LevelLogic.LEVEL_STARTED = false;
		MenuSwitcher.statesEnum = MenuSwitcher.MENU_STATE.MAIN_MENU; // Prepare to Main Menu Entering
		StartCoroutine(GotoMenu());
	}
	
	IEnumerator EnginePlay()
	{
		// Polls every 0.2 s for the component's lifetime. Particles show only while at least one
		// iTween runs on the actor, so they lag by up to 0.2 s.
		while(true)
		{
			yield return new WaitForSeconds(0.2f);
			if(iTween.Count(animationObjects[0]) > 0)
			{
				engineParticles.gameObject.SetActive(true);
			}
			else
			{
				engineParticles.gameObject.SetActive(false);
			}
		}
	}
	
	/*   HERE IS HERE WE SHOW STORY TEXT 1   */
	
	void ShowText()
	{
		// Entry n shows balloon n-1 with its own hold time in seconds. Entries that set no speaker
		// keep the previous one, initially 0. The coroutines here make 2+4+14+5 = 25 calls,
		// matching cases 1–25; any later call only increments the counter.
		switch(textToShow)
		{
		case 1:
			StartCoroutine(BalloonSmoothShow(0, 2.0f));
			break;
		case 2:
			StartCoroutine(BalloonSmoothShow(1, 2.0f));
			break;
		case 3:
			StartCoroutine(BalloonSmoothShow(2, 4.0f));
			break;
		case 4:
			talkingActorNumber = 1;
			StartCoroutine(BalloonSmoothShow(3, 1.0f));
			break;
		case 5:
			talkingActorNumber = 0;
			StartCoroutine(BalloonSmoothShow(4, 1.0f));
			break;
		case 6:
			StartCoroutine(BalloonSmoothShow(5, 2.0f));
			break;
		case 7:
			StartCoroutine(BalloonSmoothShow(6, 3.0f));
			break;
		case 8:
			talkingActorNumber = 1;
			StartCoroutine(BalloonSmoothShow(7, 1.0f));
			break;
		case 9:
			talkingActorNumber = 0;
			StartCoroutine(BalloonSmoothShow(8, 2.0f));
			break;
		case 10:
			StartCoroutine(BalloonSmoothShow(9, 3.0f));
			break;
		case 11:
			talkingActorNumber = 1;
			StartCoroutine(BalloonSmoothShow(10, 1.0f));
			break;
		case 12:
			StartCoroutine(BalloonSmoothShow(11, 1.0f));
			break;
		case 13:
			StartCoroutine(BalloonSmoothShow(12, 1.0f));
			break;
		case 14:
			StartCoroutine(BalloonSmoothShow(13, 3.0f));
			break;
		case 15:
			talkingActorNumber = 0;
			StartCoroutine(BalloonSmoothShow(14, 2.0f));
			break;
		case 16:
			talkingActorNumber = 1;
			StartCoroutine(BalloonSmoothShow(15, 1.0f));
			break;
		case 17:
			talkingActorNumber = 0;
			StartCoroutine(BalloonSmoothShow(16, 2.0f));
			break;
		case 18:
			talkingActorNumber = 1;
			StartCoroutine(BalloonSmoothShow(17, 2.0f));
			break;
		case 19:
			talkingActorNumber = 0;
			StartCoroutine(BalloonSmoothShow(18, 2.0f));
			break;
		case 20:
			StartCoroutine(BalloonSmoothShow(19, 2.0f));
			break;
		case 21:
			talkingActorNumber = 1;
			StartCoroutine(BalloonSmoothShow(20, 1.0f));
			break;
		case 22:
			StartCoroutine(BalloonSmoothShow(21, 1.0f));
			break;
		case 23:
			StartCoroutine(BalloonSmoothShow(22, 3.0f));
			break;
		case 24:
			StartCoroutine(BalloonSmoothShow(23, 1.0f));
			break;
		case 25:
			StartCoroutine(BalloonSmoothShow(24, 2.0f));
			break;
		}
		
		textToShow ++;
	}
	
	IEnumerator BalloonSmoothShow(int _balloonNumberToShow, float _timeToShow)
	{
		// Fade-in steps alpha by 0.1 per 0.01 s wait and toggles the speaker each step, so it
		// blinks. The balloon is then forced opaque, the speaker hidden, and it is held for
		// _timeToShow.
		BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.SetAlpha(0.0f);
		Color myColor = BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.color;
    	float curAlpha = myColor.a;

		while(BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.color.a < 1.0f)
		{
			BALLOONS[_balloonNumberToShow].transform.gameObject.SetActive(true);
			BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.SetAlpha(curAlpha += 0.1f);
			
			talkingObjects[talkingActorNumber].gameObject.SetActive(!talkingObjects[talkingActorNumber].gameObject.activeSelf);
			
			yield return new WaitForSeconds(0.01f);	
		}
		
		BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.SetAlpha(1.0f);
		talkingObjects[talkingActorNumber].gameObject.SetActive(false);
		
		yield return new WaitForSeconds(_timeToShow);
		
		// curAlpha continues from the fade-in value of about 1, so about five 0.2 steps, 0.05 s
		// apart, reach zero.
		while(BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.color.a > 0.0f)
		{
			BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.SetAlpha(curAlpha -= 0.2f);
			
			yield return new WaitForSeconds(0.05f);	
		}
		
		BALLOONS[_balloonNumberToShow].GetComponent<Renderer>().material.SetAlpha(0.0f);
		BALLOONS[_balloonNumberToShow].transform.gameObject.SetActive(false);
	}
	
	/*   Skip Movie   */
	
	void SkipMovie()
	{
		// Reports "Outro_Skip" through NParseEvent, resets the same level and menu state as
		// ShowStaticTV, and loads "_Menu" at once without the TV effect.
		NParseEvent.OnMovie("Outro_Skip");
		
		LevelLogic.LEVEL_STARTED = false;
		MenuSwitcher.statesEnum = MenuSwitcher.MENU_STATE.MAIN_MENU; // Prepare to Main Menu Entering
		Application.targetFrameRate = tempFPS;
		Application.LoadLevel("_Menu");
	}
	
	IEnumerator ShowSkipButton()
	{
		// Reveals the skip button after 10 s and plays its "SkipMovie" iTween event.
		yield return new WaitForSeconds(10.0f);
		skipButton.gameObject.SetActive(true);
		iTweenEvent.GetEvent(skipButton,"SkipMovie").Play();
	}
}
