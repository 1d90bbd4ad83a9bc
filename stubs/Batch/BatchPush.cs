// Stand-in for the Batch plug-in's push module: the sender id and the set-up call, logged.
using UnityEngine;

namespace Batch
{
	public class BatchPush
	{
		public string GCMSenderID;

		public void Setup()
		{
			Host.Print("Batch: push set up for sender " + GCMSenderID);
		}
	}
}
