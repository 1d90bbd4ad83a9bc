// Stand-in for the Batch plug-in's start configuration: the API key.
namespace Batch
{
	public class Config
	{
		public string AndroidAPIKey;
	}
}
