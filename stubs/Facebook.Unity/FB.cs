// Stand-in for the Facebook SDK (Facebook.Unity): login and graph queries answered in-process
// from the user and friends the host registered (FacebookHost). Callbacks run at once.
using System.Collections.Generic;

namespace Facebook.Unity
{
	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate<T>(T result) where T : IResult;

	public enum HttpMethod
	{
		GET
	}

	public static class FB
	{
		public static bool IsInitialized { get; internal set; }

		public static bool IsLoggedIn
		{
			get { return AccessToken.CurrentAccessToken != null; }
		}

		public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		/// <summary>Reports an app activation to Facebook's analytics, which this stand-in has none of.</summary>
		public static void ActivateApp()
		{
		}

		/// <summary>Logs the registered user in; with none registered the login is cancelled.</summary>
		public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
		{
			var answer = new Dictionary<string, object>();
			if (FacebookHost.User != null)
			{
				AccessToken.CurrentAccessToken = new AccessToken(FacebookHost.User.Id);
				answer["user_id"] = FacebookHost.User.Id;
			}
			else
				answer["cancelled"] = true;
			if (callback != null)
				callback(new Result(answer));
		}

		public static void LogOut()
		{
			AccessToken.CurrentAccessToken = null;
		}

		/// <summary>
		/// Answers "/me?fields=..." for the logged-in user with the fields asked for that the
		/// records hold; "friends.fields(...)" gives {"data": [one entry per friend]}.
		/// </summary>
		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
		{
			var fields = query.Substring(query.IndexOf("fields=") + 7);
			var answer = IsLoggedIn ? Fields(FacebookHost.User, fields) : new Dictionary<string, object>();
			if (callback != null)
				callback(new Result(answer));
		}

		private static Dictionary<string, object> Fields(FacebookUser user, string fields)
		{
			var answer = new Dictionary<string, object>();
			foreach (var field in Split(fields))
			{
				var name = field.Split('.', '(')[0];
				if (name == "friends")
				{
					var friends = new List<object>();
					foreach (var friend in FacebookHost.Friends)
						friends.Add(Fields(friend, field.Substring(field.IndexOf('(') + 1, field.Length - field.IndexOf('(') - 2)));
					answer[name] = new Dictionary<string, object> { { "data", friends } };
				}
				else if (user.Value(name) != null)
					answer[name] = user.Value(name);
			}
			return answer;
		}

		/// <summary>The comma-separated fields, keeping the commas inside brackets.</summary>
		private static List<string> Split(string fields)
		{
			var list = new List<string>();
			int depth = 0, start = 0;
			for (var i = 0; i <= fields.Length; i++)
			{
				if (i == fields.Length || (fields[i] == ',' && depth == 0))
				{
					list.Add(fields.Substring(start, i - start));
					start = i + 1;
				}
				else if (fields[i] == '(')
					depth++;
				else if (fields[i] == ')')
					depth--;
			}
			return list;
		}
	}
}
