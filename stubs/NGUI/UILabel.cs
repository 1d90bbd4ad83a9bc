// Stand-in for NGUI's UILabel: the text and layout values the game's scripts read and set.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
	public int depth;
	public float alpha = 1f;
	public int lineWidth;
	public int lineHeight;
	public int maxLineCount;
	public bool supportEncoding = true;
	public UIFont.SymbolStyle symbolStyle = UIFont.SymbolStyle.Uncolored;
	public UIFont font = new UIFont();

	public Transform cachedTransform { get { return transform; } }
}
