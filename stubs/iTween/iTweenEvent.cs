// Stand-in for iTween's named tween events: a tween runs for its duration (moving nothing) and
// at its end sends its oncomplete message to its target (this object when none is set).
using System;
using UnityEngine;

public class iTweenEvent : MonoBehaviour
{
	public string tweenName = "";
	public float duration = 1f;
	public string oncomplete = "";
	public GameObject oncompletetarget;
	public bool running;
	float mEnd;

	public static iTweenEvent GetEvent(GameObject obj, string name)
	{
		foreach (iTweenEvent e in obj.GetComponents<iTweenEvent>())
		{
			if (e.tweenName == name) return e;
		}
		throw new ArgumentException("No iTweenEvent named " + name + " on " + obj.name);
	}

	public void Play()
	{
		running = true;
		mEnd = Time.time + duration;
	}

	void Update()
	{
		if (!running || Time.time < mEnd) return;
		running = false;
		if (oncomplete != "")
			(oncompletetarget != null ? oncompletetarget : gameObject).SendMessage(oncomplete, SendMessageOptions.DontRequireReceiver);
	}
}
