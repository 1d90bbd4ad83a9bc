// Stand-in for SmartLocalization's culture record: the code of the loaded language.
namespace SmartLocalization
{
	public class SmartCultureInfo
	{
		public string languageCode;
	}
}
