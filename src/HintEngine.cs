using UnityEngine;
using System.Collections;

/// <summary>
/// Fades a hint panel in, holds it for two seconds, then fades it out.
/// </summary>
public class HintEngine : MonoBehaviour {

	public UIPanelAlpha panelObj;
	public UILabel lbl_hint;

	
	Transform panelInfo;
	
	bool letsShowHint;
	bool hintHeld;
	float infoAlpha;
	string hintToShow;
	
	OnTimerEvent onTimerEvent;
	
	void Awake () {
	
		panelInfo = transform.Find("Panel INFO");
		panelInfo.gameObject.active = true;
		
		infoAlpha = 0f;
		
		onTimerEvent = GameObject.Find("LevelLogic").GetComponent<OnTimerEvent>();
		
	}
	
	
	
	void Update () {
		
		
		// Alpha is pushed to the panel every frame, including after the fade has ended.
		panelObj.alpha = infoAlpha;
		
		if (letsShowHint && !hintHeld){
			
			ShowHint(hintToShow);
			
		}
		
	}
	
	public void SetHint(bool _letsShowHint, string _hintToShow){
		
		panelInfo.gameObject.active = true;
		
		hintToShow = _hintToShow;
		
		// A pending hint cannot be cancelled here, only replaced by new text.
		if (!letsShowHint){
			
			letsShowHint = _letsShowHint;
			
		}
		
	}
	
	void ShowHint(string hint){

		lbl_hint.text = hint;
		
		// Used as an if: it steps once per frame and returns, so the fade-in runs across Update
		// calls; at 25 fps it takes about 40 frames.
		while (infoAlpha <= 1f){
			
			infoAlpha += 0.025f * Time.deltaTime * 25f;
			
			return;
		}
		
		// Starts once alpha passes 1; from then on WFS holds the hint and fades it out.
		hintHeld = true;
		StartCoroutine("WFS");
		
	}
	
	void HideHint(){
		
		// One step per call; WFS calls it every frame until the hint is hidden.
		while (infoAlpha >= 0f){
			
			infoAlpha -= 0.05f * Time.deltaTime * 25f;
			return;
			
		}
		
		letsShowHint = false;
		
	}
	
	IEnumerator WFS(){
		
		yield return new WaitForSeconds(2f);
		while (letsShowHint){
			HideHint();
			yield return null;
		}
		hintHeld = false;
		
	}
}
