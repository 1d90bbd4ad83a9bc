// Stand-in for a Batch offer's feature: its reference name.
namespace Batch
{
	public class Feature
	{
		public string Reference;
	}
}
