// Stand-in for NGUI's IgnoreTimeScale: a base for behaviours; the game uses none of its members.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
}
