// Stand-in for the reason the Batch redeem server gives when it refuses a code.
namespace Batch
{
	public enum FailReason
	{
		InvalidCode
	}
}
