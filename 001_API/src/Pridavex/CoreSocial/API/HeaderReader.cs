using System;
using System.Collections.Generic;
using System.Globalization;
using System.Net;
using System.Text;

namespace Pridavex.CoreSocial.API
{
	/// <summary>
	/// Reads WWW.responseHeaders: the "STATUS" line ("HTTP/1.1 404 Not Found") and "CONTENT-TYPE"
	/// ("application/json; charset=utf-8"). Names are matched in any case; a missing header gives
	/// 0 or null.
	/// </summary>
	internal static class HeaderReader
	{
		public static HttpStatusCode ReadStatusCode(Dictionary<string, string> headers)
		{
			var status = ReadStatusLine(headers);
			int code;
			if (status.Length > 1 && int.TryParse(status[1], NumberStyles.None, CultureInfo.InvariantCulture, out code))
				return (HttpStatusCode) code;

			return 0;
		}

		/// <summary>
		/// The reason phrase after the code, spaces and all: "Not Found".
		/// </summary>
		public static string ReadStatusText(Dictionary<string, string> headers)
		{
			var status = ReadStatusLine(headers);
			return status.Length > 2 ? status[2] : null;
		}

		/// <summary>
		/// The media type without its parameters: "application/json".
		/// </summary>
		public static string ReadContentType(Dictionary<string, string> headers)
		{
			var contentType = Find(headers, "CONTENT-TYPE");
			if (contentType == null)
				return null;

			return contentType.Split(';')[0].Trim();
		}

		/// <summary>
		/// The encoding the charset parameter names, quoted or not; null without one or for a
		/// charset .NET does not know.
		/// </summary>
		public static Encoding ReadEncoding(Dictionary<string, string> headers)
		{
			var contentType = Find(headers, "CONTENT-TYPE");
			if (contentType == null)
				return null;

			foreach (var parameter in contentType.Split(';'))
			{
				var pair = parameter.Split(new[] { '=' }, 2);
				if (pair.Length == 2 && string.Equals(pair[0].Trim(), "charset", StringComparison.OrdinalIgnoreCase))
				{
					try
					{
						return Encoding.GetEncoding(pair[1].Trim().Trim('"'));
					}
					catch (ArgumentException)
					{
						return null;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// The version, the code and the reason phrase; empty when there is no status line.
		/// </summary>
		private static string[] ReadStatusLine(Dictionary<string, string> headers)
		{
			var status = Find(headers, "STATUS");
			if (status == null)
				return new string[0];

			return status.Split(new[] { ' ' }, 3);
		}

		private static string Find(Dictionary<string, string> headers, string name)
		{
			foreach (var header in headers)
				if (string.Equals(header.Key, name, StringComparison.OrdinalIgnoreCase))
					return header.Value;

			return null;
		}
	}
}
