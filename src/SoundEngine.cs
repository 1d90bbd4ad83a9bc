/*
 * Plays sound effects and music in response to static flag arrays that other scripts raise. Each
 * LateUpdate it reloads volumes from PlayerPrefs while paused or when asked, and applies them to
 * three AudioSources. It then plays and clears every raised sound flag and the first raised music
 * flag.
 */
using UnityEngine;
public class SoundEngine : MonoBehaviour {
	public static bool STOP_MUSIC;
	public static float soundVolume;
	private float _musicVolume;
	
	/// <summary>
	/// Flag i plays sounds[i]; musicManager is read only at indices 0 and 1, plus the last played
	/// theme while muted.
	/// </summary>
	public static bool[] soundManager = new bool[15];
	public static bool[] musicManager = new bool[10];
	
	
	public static bool isSoundPlaying;
	public static bool isMusicPlaying;
	public static bool updateSoundEngine;
	
	private AudioSource soundAudioSource;
	private AudioSource musicAudioSource;
	private AudioSource engineAudioSource;
	
	// Sound Effects
	public AudioClip[] sounds;
	//Music
	public AudioClip[] music_theme;
	
	private bool musicStarted;
	int _lastPlayedMusic=0;
	void Start () {
		// Expects at least three AudioSources in component order: 0 for effects, 1 for music and 2
		// for the engine.
		AudioSource []audiosources = gameObject.GetComponents<AudioSource>();
		soundAudioSource=audiosources[0];
		musicAudioSource=audiosources[1];
		engineAudioSource=audiosources[2];
		isSoundPlaying=false;
		isMusicPlaying=false;
		// GetFloat returns 0 for a missing key, which mutes effects and keeps music from starting.
		soundVolume = PlayerPrefs.GetFloat("sound_volume");
		_musicVolume = PlayerPrefs.GetFloat("music_volume");
		
		STOP_MUSIC=false;
	}
	
	void LateUpdate () {
		
		isSoundPlaying = soundAudioSource.isPlaying;
		isMusicPlaying = musicAudioSource.isPlaying;
		if(_musicVolume!=0 && !musicStarted && Application.loadedLevel!= 22) {
			// Integer Random.Range excludes its upper bound, so this picks theme 0 or 1, once per
			// scene except level 22.
			PlayMusic(	Random.Range(0,2));
			musicStarted = true;
		}		
		if(Player.state==Player.STATE.PAUSE || updateSoundEngine) {
			soundVolume=PlayerPrefs.GetFloat("sound_volume");
			_musicVolume=PlayerPrefs.GetFloat("music_volume");
			updateSoundEngine=false;
		}
		soundAudioSource.volume=soundVolume;
		musicAudioSource.volume=_musicVolume;
		engineAudioSource.volume=soundVolume;
		OnSoundTrue();
		OnMusicTrue();
		GetComponent<AudioSource>().volume = soundVolume;
		if(!Player.engineSoundPlay) {
			engineAudioSource.Pause();
		}
		if(STOP_MUSIC)
			if(musicAudioSource.isPlaying)
			musicAudioSource.Stop();
	}
	
	
	
	void PlaySound(int clipToPlay)
	{
		if(Player.state==Player.STATE.PAUSE || MainMenu.IN_MENU) {
			engineAudioSource.Stop();
		}
		// Clip 3 replaces whatever the engine source holds; every other clip plays as a one-shot
		// at soundVolume.
		if(clipToPlay==3) {
			engineAudioSource.clip = sounds[clipToPlay];
			engineAudioSource.Play();
			soundManager[3]=false;
		}
		else GetComponent<AudioSource>().PlayOneShot(sounds[clipToPlay],soundVolume);
		}
	
	void TurnOffMusic() { musicAudioSource.Stop(); }
	
	public void  PlayMusic(int musicToPlay)
	{
		_lastPlayedMusic=musicToPlay;
		musicAudioSource.clip = music_theme[musicToPlay];
		musicAudioSource.Play();
		}
	
	
	void OnSoundTrue()
	{
		if(soundVolume!=0) {
		for(int i=0;i<soundManager.Length;i++)
		{
			if(soundManager[i]==true)
			{
				PlaySound(i);
				soundManager[i]=false;
			}
		}
		}
		 else {
			 for(int i=0;i<soundManager.Length;i++)
			 {
				soundManager[i]=false;
			 }
		 }
		
	}
	
	void OnMusicTrue()
	{
		if(_musicVolume!=0) {
		if(musicManager[0]==true)
		{
			PlayMusic(0);
			musicManager[0]=false;
		}
		else if(musicManager[1]==true)
		{
			PlayMusic(1);
			musicManager[1]=false;
		}
		}
		else {
			// Re-raising the last theme's flag makes PlayMusic restart it from the beginning once
			// the volume is nonzero again.
			musicAudioSource.Pause();
			musicManager[_lastPlayedMusic]=true;
		}
	}
}
