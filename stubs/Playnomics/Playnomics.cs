// Stand-in for the Playnomics analytics SDK: it sends nothing anywhere and keeps what the game
// sent it, for the host to read.
using System.Collections.Generic;

namespace PlaynomicsSDK
{
	public static class Playnomics
	{
		/// <summary>Each user-info report, field name to value, in the order sent.</summary>
		public static readonly List<Dictionary<string, string>> UserInfoSent = new List<Dictionary<string, string>>();

		public static void UserInfo(string userId, string sex, string birthday, string location)
		{
			UserInfoSent.Add(new Dictionary<string, string> { { "userId", userId }, { "sex", sex }, { "birthday", birthday }, { "location", location } });
		}
	}
}
