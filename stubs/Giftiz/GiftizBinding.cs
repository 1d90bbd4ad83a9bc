// Stand-in for the Giftiz plug-in's binding: its button press is logged.
using UnityEngine;

public static class GiftizBinding
{
	public static void buttonClicked() { Host.Print("Giftiz: button clicked"); }
}
