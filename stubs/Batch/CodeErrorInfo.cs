// Stand-in for the details the Batch redeem server adds to a refused code (none are read).
namespace Batch
{
	public class CodeErrorInfo
	{
	}
}
