/*
 * Turns the object's Animation2D and EffectsEngine on when a camera starts rendering it and off
 * when none does; either component may be missing.
 */
using UnityEngine;

/// <summary>
/// Optimizes rendering by stopping unneeded animations of not visible objects.
/// </summary>
[AddComponentMenu("RallaDor/Render Optimizer")]
public class RenderOptimizer : MonoBehaviour {

	void OnBecameVisible () {
		if (transform.GetComponent<Animation2D>() != null) {
			transform.GetComponent<Animation2D>().enabled = true;
		}

		if (transform.GetComponent<EffectsEngine>() != null) {
			transform.GetComponent<EffectsEngine>().enabled = true;
		}
	}

	/// <summary>
	/// Unity calls both callbacks only on objects that have a Renderer.
	/// </summary>
	void OnBecameInvisible() {
		if (transform.GetComponent<Animation2D>() != null) {
			transform.GetComponent<Animation2D>().enabled = false;
		}

		if (transform.GetComponent<EffectsEngine>() != null) {
			transform.GetComponent<EffectsEngine>().enabled = false;
		}
	}
}
