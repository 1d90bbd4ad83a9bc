/*
 * Ties a Checkmark child to a stored bool preference: Start shows the mark only when the value is
 * true, and each click flips both. With radioButton set, a click also flips the linked button's
 * mark and its preference, so the pair stays opposite only if the two start opposite.
 */
using UnityEngine;

public class NCheckBox : MonoBehaviour 
{
	public string prefKey;
	private Transform checkMark;
	[HideInInspector]
	public bool state;
	public bool radioButton = false;
	public Transform radioButtonTr;
	private Transform radioCheckMark;

	void Start () 
	{
		checkMark = transform.Find("Checkmark");
		if(!GetKeyState())
		{
			checkMark.gameObject.SetActive(false);
		}
		
		if(radioButton)
		{
			if(radioButtonTr != null)
			{
				radioCheckMark = radioButtonTr.Find("Checkmark");
			}
			else
			{
				Debug.Log("Attach the radio button!");
			}
		}
	}
	
	private void OnClick()
	{
		SetKeyState();
		if(radioButton)
		{
			SetRadioButtonState();
		}
	}
	
	private void SetRadioButtonState()
	{
		if(radioCheckMark.gameObject.active)
		{
			radioCheckMark.gameObject.SetActive(false);
			PlayerPrefsBase.SetBool(radioButtonTr.GetComponent<NCheckBox>().prefKey, false);
		}
		else
		{
			radioCheckMark.gameObject.SetActive(true);
			PlayerPrefsBase.SetBool(radioButtonTr.GetComponent<NCheckBox>().prefKey, true);
		}
	}
	
	private void SetKeyState()
	{
		if(!GetKeyState())
		{
			checkMark.gameObject.SetActive(true);
			PlayerPrefsBase.SetBool(prefKey, true);
		}
		else
		{
			checkMark.gameObject.SetActive(false);
			PlayerPrefsBase.SetBool(prefKey, false);
		}
	}
	
	/// <summary>
	/// A missing key or a null prefKey leaves state as it was, which is false until a first read
	/// succeeds, so the box then counts as unticked.
	/// </summary>
	private bool GetKeyState()
	{
		if(prefKey != null)
		{
			if(PlayerPrefs.HasKey(prefKey))
			{
				state = PlayerPrefsBase.GetBool(prefKey);
			}
			else
			{
				Debug.Log("The key you've entered doesn't exist.");
			}
		}
		return state;
	}
}
