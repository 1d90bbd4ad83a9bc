// Stand-in for a Batch offer: the features it unlocks.
using System.Collections.Generic;

namespace Batch
{
	public class Offer
	{
		public List<Feature> Features = new List<Feature>();
	}
}
