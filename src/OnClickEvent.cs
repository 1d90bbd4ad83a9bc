/*
 * When clicked, calls the named method on receiver, passing intParameter.
 */
using UnityEngine;

public class OnclickEvent : MonoBehaviour
{
	public GameObject receiver;
	public string functionName;
	public int intParameter;
	void OnClick()
	{
		receiver.SendMessage(functionName,intParameter);
	}
}
