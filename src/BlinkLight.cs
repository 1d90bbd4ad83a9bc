/*
 * Fades this object's material colour back and forth between two colours, one way every duration
 * seconds.
 */
using UnityEngine;

public class BlinkLight : MonoBehaviour {
	
	public Color colorStart = Color.yellow;
	public Color colorEnd = Color.gray;
	public float duration = 2.0F;
	
	void Update() {
		float t = Mathf.PingPong(Time.time, duration) / duration;
        GetComponent<Renderer>().material.color = Color.Lerp(colorStart, colorEnd, t);
    }
}
