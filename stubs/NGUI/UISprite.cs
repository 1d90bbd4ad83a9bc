// Stand-in for NGUI's UISprite: draw order and transparency.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public int depth;
	public float alpha = 1f;
}
