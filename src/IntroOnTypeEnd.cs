using UnityEngine;

public class IntroOnTypeEnd : MonoBehaviour {

	// Update is called once per frame
	void Update () {
        // Hides this object once the typewriter has finished and no sound is playing, whichever of
        // the two happens last.
        if(TypewriterEffect.finishedWriting && !SoundEngine.isSoundPlaying)
        {
            gameObject.SetActive(false);
        }
	}
}
