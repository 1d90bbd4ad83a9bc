/*
 * Static helpers that send Parse Analytics events with small string dimension maps. Every helper
 * first requires NGooglePlayServices.InternetLive. The level, shop, restart and ad-failure events
 * also require LevelLogic.LEVEL_STARTED and ServerConfig.GAME_STARTED; the movie event needs only
 * GAME_STARTED; the button and AppGratis events need just the connection. Events skipped by these
 * checks are dropped, not queued.
 */
using UnityEngine;
using Parse;
using System.Collections.Generic;

public class NParseEvent : MonoBehaviour {

	/// <summary>
	/// The event name is Level_ plus the argument, so OnLevel("Completed") sends Level_Completed.
	/// Dimension keys are sent exactly as written, including the trailing colon and space in two of
	/// them.
	/// </summary>
	public static void OnLevel (string _state) {
		if (NGooglePlayServices.InternetLive () && LevelLogic.LEVEL_STARTED && ServerConfig.GAME_STARTED) {
			var dimensions = new Dictionary<string, string> {
				{ "Level: ", Application.loadedLevel.ToString() },
				{ "Difficulty: ", LevelLogic.difficulty.ToString() },
				{ "Bloom", VisualEffects.EFFECTS_BLOOM.ToString() },
				{ "No_ADS", InGameShop.UNLOCK_ADS.ToString() },
				{ "Version", Application.version},
			};
			
			// Send the event to Parse
			ParseAnalytics.TrackEventAsync ("Level_" + _state, dimensions);
		}
	}

	/// <summary>
	/// The argument itself is the event name; the only dimension is the app version.
	/// </summary>
	public static void OnMovie (string _state) {
		if (NGooglePlayServices.InternetLive() && ServerConfig.GAME_STARTED) {
			var dimensions = new Dictionary<string, string> {
				{ "Version", Application.version},
			};
			
			// Send the event to Parse
			ParseAnalytics.TrackEventAsync (_state, dimensions);
		}
	}


	public static void OnShop (string _item, string _price) {
		if(NGooglePlayServices.InternetLive() && LevelLogic.LEVEL_STARTED && ServerConfig.GAME_STARTED) {
			var dimensions = new Dictionary<string, string>
			{
				{ "Item", _item },
				{ "Price", _price }
			};
			
			// Item and price arrive as strings and are passed on unchanged.
			ParseAnalytics.TrackEventAsync("Bought", dimensions);
		}
	}

	public static void OnRestart () {
		if(NGooglePlayServices.InternetLive() && LevelLogic.LEVEL_STARTED && ServerConfig.GAME_STARTED) {
			var dimensions = new Dictionary<string, string>
			{
				{ "Level: ", Application.loadedLevel.ToString() },
				{ "Difficulty: ", LevelLogic.difficulty.ToString() }
			};
			
			ParseAnalytics.TrackEventAsync("Restarted", dimensions);
		}
	}
	
	public static void OnAdFail () {
		if(NGooglePlayServices.InternetLive() && LevelLogic.LEVEL_STARTED && ServerConfig.GAME_STARTED) {
			var dimensions = new Dictionary<string, string>
			{
				{ "TimeZone: ", InGameGUI.UtcOffsetString }
			};
			
			// The only dimension is InGameGUI.UtcOffsetString.
			ParseAnalytics.TrackEventAsync("AdFailed", dimensions);
		}
	}

	public static void OnEveryplayBtn () {
		
		if(NGooglePlayServices.InternetLive()) {
			
			// Button events send an empty dimension map, so the event name carries all the
			// information.
			var dimensions = new Dictionary<string, string>
			{
				
			};
			
			ParseAnalytics.TrackEventAsync("EveryPlayPressed", dimensions);
		}
		
	}
	
	public static void OnRallaDorBtn () {
		
		if(NGooglePlayServices.InternetLive()) {
			
			var dimensions = new Dictionary<string, string>
			{
				
			};
			
			ParseAnalytics.TrackEventAsync("RallaDorPressed", dimensions);
		}
		
	}

	public static void OnYoutubeBtn () {

		if(NGooglePlayServices.InternetLive()) {

			var dimensions = new Dictionary<string, string>
			{

			};

			ParseAnalytics.TrackEventAsync("YoutubePressed", dimensions);
		}

	}
	public static void AppGratis () {
		
		if(NGooglePlayServices.InternetLive()) {
			
			var dimensions = new Dictionary<string, string>();
			
			ParseAnalytics.TrackEventAsync("AppGratis", dimensions);
		}
		
	}

}
