// Stand-in for NGUI's UICamera: the layers whose objects take its clicks (the host checks it).
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public LayerMask eventReceiverMask = -1;
}
