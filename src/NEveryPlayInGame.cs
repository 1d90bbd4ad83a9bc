/*
 * Each scene start stops any recording still running, then starts a new one when recording is
 * enabled and the scene index is 1 to 21. That range leaves out scene 0 and scene 22, which
 * NLevelUnlock loads for the intro. A crash or a level end stops recording and tags the clip with
 * level, difficulty, points and rounded time.
 */
using UnityEngine;

public class NEveryPlayInGame : MonoBehaviour 
{
	private void Start () 
	{
		if(Everyplay.IsRecording())
		{
			Everyplay.StopRecording();
		}
		if(NEveryPlay.START_RECORDING)
		{
			if(Application.loadedLevel > 0 && Application.loadedLevel < 22)
			{
				Everyplay.StartRecording();
			}
		}
	}
	
	public static void OnCrash()
	{
		if(Everyplay.IsRecording() && Everyplay.IsSupported())
		{
			Everyplay.StopRecording();
			Everyplay.SetMetadata("level", Application.loadedLevel);
			Everyplay.SetMetadata("difficulty", LevelLogic.difficulty);
			// A crash clip always reports zero points, and the GUI panel is then told to react.
			Everyplay.SetMetadata("points", 0);
			Everyplay.SetMetadata("time", Mathf.Round(LevelLogic.timeSinceStart));
			GameObject.Find("_GUI (3D)/Camera/Anchor/Panel GUI").SendMessage("OnEveryplayCrash");
		}
	}
	
	public static void OnLevelEnd(string _points)
	{
		if(Everyplay.IsRecording())
		{
			Everyplay.StopRecording();
			Everyplay.SetMetadata("level", Application.loadedLevel);
			Everyplay.SetMetadata("difficulty", LevelLogic.difficulty);
			Everyplay.SetMetadata("points", _points);
			Everyplay.SetMetadata("time", Mathf.Round(LevelLogic.timeSinceStart));
		}
	}
}
