/*
 * Pushes HUD controls outward on a few screen proportions. Start first calls CheckProportions,
 * which reads LevelLogic.CUR_SCR_PROPORTION and sets both the shift distance and the isTimeToTweek
 * flag. Only when that flag is set are the named child transforms looked up and sorted into a left
 * list and a right list. ShiftButtons then moves the left list toward negative x and the right
 * list toward positive x by the same amount. The move happens once, in world space, when the
 * object starts.
 */
using UnityEngine;
using System.Collections.Generic;

public class RepositionGUIbtns : MonoBehaviour {
	
	private Transform btn_menu;
	private Transform btn_music;
	private Transform btn_restart;
	private Transform btn_sound;
	private Transform sbtn_engine;
	private Transform sbtn_stab;
	private Transform info_pnl;
	private Transform fps_lbl;
	private Transform achieveEndPos1;
	private Transform achieveEndPos2;
	
	private Transform sbtn_ltouch;
	private Transform sbtn_rtouch;
	private Transform sbtn_stab_lefty;
	private Transform beta_lbl;

	private Transform red_shield;
	private Transform green_shield;
	private Transform blue_shield;
	private Transform ico_container;
	private Transform ico_container2;
	private Transform ico_redkey;
	private Transform ico_greenkey;
	private Transform ico_bluekey;
	private Transform ico_yellowkey;
	
	/// <summary>
	/// Filled only in Start. The order of entries does not matter, since every entry gets the same
	/// offset.
	/// </summary>
	private List<Transform> leftObjects = new List<Transform>();
	private List<Transform> rightObjects = new List<Transform>();
	
	/// <summary>
	/// World-space x offset. It keeps its default of 1 until CheckProportions picks a value, and it
	/// is only applied when isTimeToTweek is set.
	/// </summary>
	private float shift = 1;
	private bool isTimeToTweek;
	
	
	private void Start () {
		
		CheckProportions();
		if (isTimeToTweek){
			
			btn_menu = transform.Find("btn_menu");
			leftObjects.Add(btn_menu);
			
			btn_music = transform.Find("btn_music");
			leftObjects.Add(btn_music);
			
			// btn_sound holds the child named "btn_shop", which moves with the left group.
			btn_sound = transform.Find("btn_shop");
			leftObjects.Add(btn_sound);
			
			btn_restart = transform.Find("btn_restart");
			leftObjects.Add(btn_restart);
			
			sbtn_engine = transform.Find("sbtn_engine");
			leftObjects.Add(sbtn_engine);
			
			sbtn_stab = transform.Find("sbtn_stab");
			leftObjects.Add(sbtn_stab);
			
			info_pnl = transform.Find("Panel INFO");
			leftObjects.Add(info_pnl);
			
			fps_lbl = transform.Find("profile_lbl_1");
			leftObjects.Add(fps_lbl);
			
			achieveEndPos1 = transform.Find("_AchieveEndPos1");
			leftObjects.Add(achieveEndPos1);
			
			achieveEndPos2 = transform.Find("_AchieveEndPos2");
			leftObjects.Add(achieveEndPos2);
			
			//right
			
			sbtn_ltouch = transform.Find("sbtn_ltouch");
			rightObjects.Add(sbtn_ltouch);
			
			sbtn_rtouch = transform.Find("sbtn_rtouch");
			rightObjects.Add(sbtn_rtouch);
			
			sbtn_stab_lefty = transform.Find("sbtn_stab_lefty");
			rightObjects.Add(sbtn_stab_lefty);
			
			beta_lbl = transform.Find("beta_test_lbl");
			rightObjects.Add(beta_lbl);
			
			red_shield = transform.Find("shield_red");
			rightObjects.Add(red_shield);
			
			green_shield = transform.Find("shield_green");
			rightObjects.Add(green_shield);
			
			blue_shield = transform.Find("shield_blue");
			rightObjects.Add(blue_shield);
			
			ico_container = transform.Find("ico_container");
			rightObjects.Add(ico_container);
			
			ico_container2 = transform.Find("ico_container2");
			rightObjects.Add(ico_container2);
			
			ico_redkey = transform.Find("ico_redkey");
			rightObjects.Add(ico_redkey);
			
			ico_greenkey = transform.Find("ico_greenkey");
			rightObjects.Add(ico_greenkey);
			
			ico_bluekey = transform.Find("ico_bluekey");
			rightObjects.Add(ico_bluekey);
			
			ico_yellowkey = transform.Find("ico_yellowkey");
			rightObjects.Add(ico_yellowkey);
			
			ShiftButtons();
			
		}
	}
	
	private void CheckProportions(){
		
		// Only these exact proportion values trigger a shift. 1.86 and 1.78 get the full 1.0,
		// while the lower ratios 1.71 and 1.67 get less. Any other value leaves isTimeToTweek
		// false, so Start looks nothing up and moves nothing.
		if (LevelLogic.CUR_SCR_PROPORTION == 1.86f || LevelLogic.CUR_SCR_PROPORTION == 1.78f){
			shift = 1.0f;
			isTimeToTweek = true;
		} else if (LevelLogic.CUR_SCR_PROPORTION == 1.71f){
			shift = 0.7f;
			isTimeToTweek = true;
		} else if (LevelLogic.CUR_SCR_PROPORTION == 1.67f){
			shift = 0.6f;
			isTimeToTweek = true;
		}
		
	}
	
	private void ShiftButtons(){
		
		foreach(Transform tr in leftObjects){
			// Example: at proportion 1.67 the shift is 0.6, so a left button at x = -5 ends at
			// -5.6 and a right one at x = 5 ends at 5.6. The y and z values stay unchanged.
			tr.position = new Vector3(tr.position.x - shift, tr.position.y, tr.position.z);
		}
		
		foreach(Transform tr in rightObjects){
			tr.position = new Vector3(tr.position.x + shift, tr.position.y, tr.position.z);
		}
		
	}
	
}
