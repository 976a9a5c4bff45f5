// The host's side of the Facebook stand-in: the one user who can log in, and that user's friends.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public class FacebookUser
	{
		public string Id;
		public string Name;
		public string Gender;
		public string Locale;
		public string Hometown;
		public string Picture;

		/// <summary>A graph field of this user, in the shape the graph API gives it; null when not held.</summary>
		internal object Value(string field)
		{
			switch (field)
			{
				case "id": return Id;
				case "name": return Name;
				case "first_name": return Name == null ? null : Name.Split(' ')[0];
				case "gender": return Gender;
				case "locale": return Locale;
				case "hometown": return Hometown == null ? null : new Dictionary<string, object> { { "name", Hometown } };
				case "picture": return Picture == null ? null : new Dictionary<string, object> { { "data", new Dictionary<string, object> { { "url", Picture } } } };
			}
			return null;
		}
	}

	public static class FacebookHost
	{
		public static FacebookUser User;
		public static readonly List<FacebookUser> Friends = new List<FacebookUser>();

		/// <summary>No user, no friends, logged out and not initialised.</summary>
		public static void Reset()
		{
			User = null;
			Friends.Clear();
			FB.LogOut();
			FB.IsInitialized = false;
		}
	}
}
