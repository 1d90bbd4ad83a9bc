/*
 * Declares a component class with no fields and no methods.
 */
using UnityEngine;

public class Animation2D : MonoBehaviour {

}
