// Stand-in for NGUI's UIInput: a text field shown on its label (the prompt while empty); the
// host's Submit hands the typed text to the receiver's function, as pressing Enter does.
using UnityEngine;

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public Color activeColor = Color.white;
	public GameObject eventReceiver;
	public string functionName = "OnSubmit";
	string mText = "";
	string mDefaultText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; UpdateLabel(); }
	}

	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	public void Submit(string typed)
	{
		text = typed;
		(eventReceiver != null ? eventReceiver : gameObject).SendMessage(functionName, mText, SendMessageOptions.DontRequireReceiver);
	}

	void UpdateLabel()
	{
		if (label != null) label.text = mText == "" ? mDefaultText : mText;
	}
}
