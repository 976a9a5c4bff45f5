// Stand-in for the Facebook SDK's results and access token.
using System.Collections.Generic;
using System.Text.Json;

namespace Facebook.Unity
{
	/// <summary>
	/// Only RawResult and ResultDictionary here; the SDK's results also give Error and Cancelled.
	/// </summary>
	public interface IResult
	{
		string RawResult { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public interface ILoginResult : IResult
	{
	}

	public interface IGraphResult : IResult
	{
	}

	internal class Result : ILoginResult, IGraphResult
	{
		public Result(Dictionary<string, object> answer)
		{
			ResultDictionary = answer;
			RawResult = JsonSerializer.Serialize(answer);
		}

		public string RawResult { get; private set; }
		public IDictionary<string, object> ResultDictionary { get; private set; }
	}

	public class AccessToken
	{
		public static AccessToken CurrentAccessToken { get; internal set; }

		internal AccessToken(string userId)
		{
			UserId = userId;
		}

		public string UserId { get; private set; }
	}
}
