// Stand-in for the Parse SDK's user session: signed out unless the host sets CurrentUser.
using UnityEngine;

namespace Parse
{
	public class ParseUser : ParseObject
	{
		public ParseUser() : base("_User") { }

		public static ParseUser CurrentUser { get; set; }

		public static void LogOut()
		{
			CurrentUser = null;
			Host.Print("Parse: logged out");
		}
	}
}
