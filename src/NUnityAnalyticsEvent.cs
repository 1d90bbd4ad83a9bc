/*
 * Sends level start, end and restart events only when online, with a level and the game both
 * started. Each event carries the level index, difficulty and app version as strings. Crashes go
 * to a heatmap event instead, with the crash position and level index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class NUnityAnalyticsEvent : MonoBehaviour 
{
	public static void OnLevelStart()
	{
		if(NGooglePlayServices.InternetLive() && LevelLogic.LEVEL_STARTED && ServerConfig.GAME_STARTED)
		{
			// The level value is Application.loadedLevel, the current scene index.
			UnityEngine.Analytics.Analytics.CustomEvent("Level_Start", new Dictionary<string, object>
		    {
		        { "level", Application.loadedLevel.ToString() },
				{ "difficulty", LevelLogic.difficulty.ToString() },
				{ "version", Application.version.ToString() }
		    });
		}
	}
	public static void OnLevelEnd(string _totalPoints)
	{
		if(NGooglePlayServices.InternetLive() && LevelLogic.LEVEL_STARTED && ServerConfig.GAME_STARTED)
		{
			UnityEngine.Analytics.Analytics.CustomEvent("Level_End", new Dictionary<string, object>
		    {
		        { "level", Application.loadedLevel.ToString() },
				{ "difficulty", LevelLogic.difficulty.ToString() },
				{ "version", Application.version.ToString() }
		    });
		}
	}
	
	public static void OnLevelRestart()
	{
		if(NGooglePlayServices.InternetLive() && LevelLogic.LEVEL_STARTED && ServerConfig.GAME_STARTED)
		{
			UnityEngine.Analytics.Analytics.CustomEvent("Level_Restart", new Dictionary<string, object>
		    {
		        { "level", Application.loadedLevel.ToString() },
				{ "difficulty", LevelLogic.difficulty.ToString() },
				{ "version", Application.version.ToString() }
		    });
		}
	}
	
	/// <summary>
	/// Unlike the events above, this has no connection or state guard, and the level index is sent
	/// as a number.
	/// </summary>
	public static void OnCrash(Vector2 _crashPos)
	{
		Dictionary<string, object> data = new Dictionary<string, object>
		{
		    { "level", Application.loadedLevel}
		};
		UnityAnalyticsHeatmap.HeatmapEvent.Send("ShipCrash", _crashPos, data);
	}
}
