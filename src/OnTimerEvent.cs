/*
 * An empty behaviour: attaching it adds no logic to an object.
 */
using UnityEngine;

public class OnTimerEvent : MonoBehaviour {

}
