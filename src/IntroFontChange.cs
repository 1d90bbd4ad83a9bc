/*
 * Grows or shrinks the object's scale by the given amount. Both x and y become x plus or minus it
 * and z stays, so repeated calls accumulate.
 */
using UnityEngine;

public class IntroFontChange : MonoBehaviour {

    public void PlusPixels(float _pixels)
    {
        transform.localScale = new Vector3(transform.localScale.x + _pixels, transform.localScale.x + _pixels, transform.localScale.z);
    }

    public void MinusPixels(float _pixels)
    {
        transform.localScale = new Vector3(transform.localScale.x - _pixels, transform.localScale.x - _pixels, transform.localScale.z);
    }
}
