/*
 * Looks up an object by path once at start, then sends it the named message on every click.
 */
using UnityEngine;

public class CustomGUIButton : MonoBehaviour 
{
	private GameObject go;
	public string pathToObject;
	public string functionName;

	void Start () 
	{
		go = GameObject.Find(pathToObject);
	}
	
	void OnClick () 
	{
		go.SendMessage(functionName);
	}
}
