// Stand-in for NGUI's UIPanelAlpha: the transparency of a panel.
using UnityEngine;

public class UIPanelAlpha : MonoBehaviour
{
	public float alpha = 1f;
}
