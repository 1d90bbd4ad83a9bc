/*
 * At start, if the stored golden_ship flag exists and is true, shows the golden child ship and
 * hides the silver one; otherwise both keep their scene state.
 */
using UnityEngine;

public class MenuShip : MonoBehaviour
{
	
	private Transform silver_ship;
	private Transform golden_ship;


	void Start()
	{
		silver_ship = transform.Find("silver_ship");
		golden_ship = transform.Find("golden_ship");
		ChooseShip();
	}

	private void ChooseShip()
	{
		if(PlayerPrefs.HasKey("golden_ship") && PlayerPrefsBase.GetBool("golden_ship"))
		{
			golden_ship.gameObject.SetActive(true);
			silver_ship.gameObject.SetActive(false);
		}
	}

}
