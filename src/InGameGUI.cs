using UnityEngine;
using System.Collections;

/// <summary>
/// The level HUD: joystick side, scouting controls, shield icons, the result at the level end
/// and the next, restart and menu buttons.
/// </summary>
public class InGameGUI : MonoBehaviour {

	public static bool HIDE_SENSORS;
	public static bool HIDE_BETA;
	public static bool SHOW_RESULT;
	public static bool gotoNextLevel;
	public static bool restartPressed;

	public static float soundVolume {
		get { return PlayerPrefs.GetFloat("sound_volume"); }
	}

	public static string UtcOffsetString = System.TimeZoneInfo.Local.GetUtcOffset(System.DateTime.Now).ToString();

	public float totalPoints;

	public UILabel scouter_lbl;
	public UISprite scouterHighlight;
	public Transform sbtn_engine;
	public Transform sbtn_stab;
	public Transform sbtn_stab_lefty;
	public Transform sbtn_ltouch;
	public Transform sbtn_rtouch;
	public Transform analogJoy;

	Transform resultPanel;
	UILabel lbl_points;
	UILabel lbl_best;
	Transform everyplayPanel;
	Transform betaLabel;
	Transform redShieldIco, greenShieldIco, blueShieldIco;

	void Awake () {
		// A new level shows no result, and a restart is counted once.
		SHOW_RESULT = false;
		gotoNextLevel = false;
		restartPressed = false;

		resultPanel = transform.Find("Panel RESULT");
		lbl_points = transform.Find("Panel RESULT/lbl_points").GetComponent<UILabel>();
		lbl_best = transform.Find("Panel RESULT/lbl_best").GetComponent<UILabel>();
		everyplayPanel = transform.Find("Panel EVERYPLAY");
		betaLabel = transform.Find("beta_test_lbl");
		redShieldIco = transform.Find("shield_red");
		greenShieldIco = transform.Find("shield_green");
		blueShieldIco = transform.Find("shield_blue");
	}

	void Start () {
		resultPanel.gameObject.active = false;
		everyplayPanel.gameObject.active = false;
		scouter_lbl.gameObject.active = false;
		scouterHighlight.gameObject.active = false;
		CheckJoySide();
	}

	void Update () {
		if (EasyJoystick.checkTheJoySide)
			CheckJoySide();

		// LevelLogic sets these in its Start, which may run after this one.
		betaLabel.gameObject.active = !HIDE_BETA;
		if (HIDE_SENSORS){
			sbtn_ltouch.gameObject.active = false;
			sbtn_rtouch.gameObject.active = false;
		}

		// A shield icon shows once its pickup is taken.
		ShowShieldIcon(redShieldIco, LevelLogic.redShieldObj);
		ShowShieldIcon(greenShieldIco, LevelLogic.greenShieldObj);
		ShowShieldIcon(blueShieldIco, LevelLogic.blueShieldObj);

		if (gotoNextLevel){
			gotoNextLevel = false;
			LevelEnd();
		}
	}

	void ShowShieldIcon(Transform icon, GameObject pickup){
		icon.gameObject.active = pickup != null && !pickup.activeSelf && pickup.tag != "Coin";
	}

	/// <summary>
	/// The stabiliser button and the stick go to the sides ControlsForLefties says.
	/// </summary>
	public void CheckJoySide(){
		EasyJoystick.checkTheJoySide = false;
		if (CameraFocus.isScouting)
			return;

		sbtn_stab.gameObject.active = ControlsForLefties.isRightHanded;
		sbtn_stab_lefty.gameObject.active = !ControlsForLefties.isRightHanded;

		float x = Mathf.Abs(analogJoy.localPosition.x);
		analogJoy.localPosition = new Vector3(ControlsForLefties.isRightHanded ? x : -x, analogJoy.localPosition.y, analogJoy.localPosition.z);
	}

	/// <summary>
	/// Points fall by 1000 a second from 200000 and grow by a quarter for each difficulty step.
	/// </summary>
	void LevelEnd(){
		LevelLogic.stopTime = true;

		totalPoints = Mathf.Round(Mathf.Max(0f, 200000f - LevelLogic.timeSinceStart * 1000f) * (1f + 0.25f * (int)LevelLogic.difficulty));

		string key = "total_points_in_lvl_" + Application.loadedLevel;
		if (totalPoints > PlayerPrefs.GetFloat(key)){
			PlayerPrefs.SetFloat(key, totalPoints);
			PlayerPrefs.Save();
		}

		lbl_points.text = totalPoints.ToString();
		lbl_best.text = PlayerPrefs.GetFloat(key).ToString();
		resultPanel.gameObject.active = true;
		SHOW_RESULT = true;

		NEveryPlayInGame.OnLevelEnd(totalPoints.ToString());
		NUnityAnalyticsEvent.OnLevelEnd(totalPoints.ToString());
		NParseEvent.OnLevel("End");
		ADSwitcher.ShowADS();
	}

	void NextLevel(){
		// After the last chamber comes the outro.
		if (Application.loadedLevel < 21)
			Application.LoadLevel(Application.loadedLevel + 1);
		else
			Application.LoadLevel(23);
	}

	void RestartLevel(){
		restartPressed = true;
		NParseEvent.OnRestart();
		NUnityAnalyticsEvent.OnLevelRestart();
		// Loads at the end of the frame, so the achievement monitor still sees restartPressed.
		Application.LoadLevelAsync(Application.loadedLevel);
	}

	void MenuPause(){
		if (Player.state == Player.STATE.IN_GAME || Player.state == Player.STATE.PLAY){
			Player.state = Player.STATE.PAUSE;
			Application.LoadLevelAdditive("_Menu");
		}
	}

	void RedShieldOn(){
		ShieldOn(LevelLogic.redShieldObj, Player.SHIELD.RED_SHIELD);
	}

	void GreenShieldOn(){
		ShieldOn(LevelLogic.greenShieldObj, Player.SHIELD.GREEN_SHIELD);
	}

	void BlueShieldOn(){
		ShieldOn(LevelLogic.blueShieldObj, Player.SHIELD.BLUE_SHIELD);
	}

	void ShieldOn(GameObject pickup, Player.SHIELD newShield){
		if (pickup != null && !pickup.activeSelf && Player.shield != Player.SHIELD.GOLDEN_SHIELD)
			Player.shield = newShield;
	}

	void OnEveryplayCrash(){
		StartCoroutine(ShowEveryplayPanel());
	}

	IEnumerator ShowEveryplayPanel(){
		everyplayPanel.gameObject.active = true;
		yield return new WaitForSeconds(3f);
		everyplayPanel.gameObject.active = false;
	}
}
