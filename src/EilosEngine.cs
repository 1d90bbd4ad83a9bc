using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Story dialogue. In a story chamber (story mode) it types NLocExtention.eilosDialogsBase line by
/// line on its label, each line once the one before has finished; in the outro it keeps the
/// balloons' labels on the outro lines and plays the SuperComp effect on OutroAction.
/// </summary>
public class EilosEngine : MonoBehaviour {

	public enum ACTOR {PROPHET, BLACK};
	public static ACTOR actingHero = ACTOR.BLACK;
	/// <summary>
	/// Set by the story triggers; chamber 4's lines read it for the route decision.
	/// </summary>
	public static int storyTriggerID;

	// Chamber dialogue
	public UILabel dialogLabel;
	public GameObject talkingObject;
	/// <summary>
	/// Indexes of the lines the Prophet says; every other line is Black's.
	/// </summary>
	public List<int> prophetLines = new List<int>();
	public float timeBetweenLines = 2.0f;

	// Outro
	public UILabel[] outroLabels = new UILabel[0];
	public GameObject superCompEffect;
	public float effectTime = 2.0f;

	IEnumerator Start()
	{
		if(Application.loadedLevel == 23 || !Preload.STORYMODE)
			yield break;

		// The language monitor rebuilds the chamber's lines on this flag and clears it when done.
		NLocExtention.updateDialogs = true;
		while(NLocExtention.updateDialogs)
			yield return null;

		for(int i = 0; i < NLocExtention.eilosDialogsBase.Length; i++)
		{
			actingHero = prophetLines.Contains(i) ? ACTOR.PROPHET : ACTOR.BLACK;
			// Read at the start of each line, so a rebuild by a story trigger shows in the next line.
			dialogLabel.text = NLocExtention.eilosDialogsBase[i];
			talkingObject.SetActive(true);
			TypewriterEffect typewriter = dialogLabel.gameObject.AddComponent<TypewriterEffect>();
			// The effect removes itself when the line is typed or interrupted.
			while(typewriter != null)
				yield return null;
			yield return new WaitForSeconds(timeBetweenLines);
		}
	}

	void Update()
	{
		if(NLocExtention.eilosDialogsBase == null || NLocExtention.eilosDialogsBase.Length < outroLabels.Length)
			return;
		for(int i = 0; i < outroLabels.Length; i++)
			outroLabels[i].text = NLocExtention.eilosDialogsBase[i];
	}

	/// <summary>
	/// SuperComp's effect, shown for effectTime seconds.
	/// </summary>
	IEnumerator OutroAction()
	{
		superCompEffect.SetActive(true);
		yield return new WaitForSeconds(effectTime);
		superCompEffect.SetActive(false);
	}
}
