using UnityEngine;

/// <summary>
/// Attaching this script to a UILabel will make it appear with a typewriter effect.
/// </summary>

[RequireComponent(typeof(UILabel))]
[AddComponentMenu("NGUI/Examples/Typewriter Effect")]
public class TypewriterEffect : MonoBehaviour
{
	public static bool finishedWriting;
	public static bool INTERUPT_DIALOG;
	public static bool isProphetSpeaking;
	public static bool isBlackSpeaking;
	/// <summary>
	/// Characters per second printed onto the label.
	/// </summary>
	
	public int charsPerSecond = 40;
	UILabel mLabel;
	string mText;
	int mOffset = 0;
	float mNextChar = 0f;

	/// <summary>
	/// Resets statics shared by every instance.
	/// </summary>
	void Start(){
		TypewriterEffect.isProphetSpeaking = false;
		TypewriterEffect.isBlackSpeaking = false;
		TypewriterEffect.finishedWriting = false;
		TypewriterEffect.INTERUPT_DIALOG = false;
	}

	void Update ()
	{	
		if (!TypewriterEffect.INTERUPT_DIALOG) {

			if (mLabel == null) {
					mLabel = GetComponent<UILabel>();
					
					mLabel.supportEncoding = false;
					mLabel.symbolStyle = UIFont.SymbolStyle.None;
					
					// We need to account for the scale of the label when calculating line wrap widths,
					// so this keeps the effect consistent regardless of how big or small the label is
					var scale = mLabel.cachedTransform.localScale;
					
					// Pre-wrap the text ourselves based on the label's width
					mLabel.font.WrapText(mLabel.text, out mText, (mLabel.lineWidth/scale.x), (mLabel.lineHeight/scale.y), mLabel.maxLineCount, false, UIFont.SymbolStyle.None);
			}

			//Set the appropriate isSpeakings to true, while the dialog is still writing
			if(EilosEngine.actingHero == EilosEngine.ACTOR.PROPHET){
				TypewriterEffect.isProphetSpeaking = true;
			}else if(EilosEngine.actingHero == EilosEngine.ACTOR.BLACK){
				TypewriterEffect.isBlackSpeaking = true;
			}
			
			// We also need to make sure that we don't go out of bounds later
			if (mOffset < mText.Length) {
					// Advance the offset at the desired rate
					if (mNextChar <= Time.time) {
						// Make sure the characters per second is at least 1
						charsPerSecond = Mathf.Max(1, charsPerSecond);
						
						// Play the talk sound unless in the menu or on level 22
						if (Application.loadedLevel != 22 && !MainMenu.IN_MENU) {
							// Expects an AudioSource on the grandparent transform.
							AudioSource tempTalkSound = transform.parent.parent.GetComponent<AudioSource>();
							tempTalkSound.volume = InGameGUI.soundVolume;
							tempTalkSound.Play();
						}

						// Calculate the time when the next character should appear
						float delay = 1f / charsPerSecond;
						
						// If the last character is a punctuation mark, it should take longer to print than a regular letter
						char c = mText[mOffset];
						
						// The pause follows the character just printed. At 40 chars per second, a
						// normal delay is 0.025s and punctuation gets 0.1s.
						if (c == '.' || c == '\n' || c == '!' || c == '?' || c == ':') {
								delay *= 4f;
						}
						mNextChar = Time.time + delay;
						
						// Increment the offset
						mLabel.text = mText.Substring(0, ++mOffset);

						//Set the appropriate isSpeakings to false, when the dialog is done writing
						if(EilosEngine.actingHero == EilosEngine.ACTOR.PROPHET){
							// Cleared after each printed character but set again at the top of the
							// next frame, so these flags are true only on frames that print
							// nothing.
							TypewriterEffect.isProphetSpeaking = false;
						}else if(EilosEngine.actingHero == EilosEngine.ACTOR.BLACK){
							TypewriterEffect.isBlackSpeaking = false;
						}
					}
			} else {
				TypewriterEffect.isProphetSpeaking = false;
				TypewriterEffect.isBlackSpeaking = false;
				TypewriterEffect.finishedWriting = true;
				// Destroys only this component, so the label keeps the full text; finishedWriting
				// stays true until another instance's Start clears it.
				Destroy(this);
			}
		} else {
			// Consumes the interrupt so the next line can start. finishedWriting is not set here.
			TypewriterEffect.INTERUPT_DIALOG = false;
			TypewriterEffect.isProphetSpeaking = false;
			TypewriterEffect.isBlackSpeaking = false;
			Destroy(this);
		}
	}
}
