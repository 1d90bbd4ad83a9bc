/*
 * Each frame after all Update calls, sets this object's AudioSource volume to one fifth of
 * SoundEngine.soundVolume, or to zero while Player.state is PAUSE.
 */
using UnityEngine;

public class ASourceCor : MonoBehaviour {
	
	private AudioSource ASource;
	private float soundVolume;
	
	
	void Start()
	{
		ASource = transform.GetComponent<AudioSource>();
	}
	
	void LateUpdate()
	{
		soundVolume = SoundEngine.soundVolume;
		if(Player.state == Player.STATE.PAUSE)
		{
			ASource.volume = 0.0f;
		}
		else
		{
			ASource.volume = soundVolume/5.0f; // Music Master amplifier
		}
	}
}
