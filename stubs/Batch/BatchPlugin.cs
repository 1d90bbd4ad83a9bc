// Stand-in for the Batch plug-in's component: its unlock and push modules and the start call, which
// hands on the server's automatic offer.
using UnityEngine;

namespace Batch
{
	public class BatchPlugin : MonoBehaviour
	{
		public BatchUnlock Unlock = new BatchUnlock();
		public BatchPush Push = new BatchPush();

		public void StartPlugin(Config config)
		{
			Host.Print("Batch: started with key " + config.AndroidAPIKey);
			Unlock.OfferAutomatically();
		}
	}
}
