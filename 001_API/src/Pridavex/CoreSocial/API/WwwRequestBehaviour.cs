/*
 * Performs one HTTP request through Unity's WWW class and acts as its own coroutine: Start creates
 * the request, and each MoveNext yields one frame until the request finishes or the timeout
 * passes. Complete then copies status, encoding and content type from the response headers, or
 * sets a 408 status on timeout, and raises the completed handlers. Two static helpers build and
 * read a small JSON object holding a value under a caller's key plus a date in milliseconds since
 * the Unix epoch.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using Pridavex.CoreSocial.API;
using UnityEngine;

internal interface IValueFactory
{
	NumericConversion GetNumericConversion();

	object Create(List<object> items);

	object Create(Dictionary<string, object> members);

	object Create(JsonRawValue raw);

	object Create(string value);

	object CreateString(string value);

	object Create(int value);

	object Create(long value);

	object Create(ulong value);

	object Create(double value);

	object Create(decimal value);
}

namespace Pridavex.CoreSocial.API
{
	public sealed class WwwRequestBehaviour : MonoBehaviour, IEnumerator
	{
		private string url;
		private WWW www;
		private byte[] postData;
		private Hashtable headers;
		private ResponseParser parser;
		private float startTime;
		private float timeout;
		private EventHandler<EventArgs> completed;
		private object current;
		private string errorText;
		private Encoding encoding;
		private HttpStatusCode statusCode;
		private string contentType;

		internal WwwRequestBehaviour()
		{
		
		}

		internal void AddCompleted(EventHandler<EventArgs> handler)
		{
			lock (this)
			{
				this.completed += handler;
			}
		}

		internal void RemoveCompleted(EventHandler<EventArgs> handler)
		{
			lock (this)
			{
				this.completed -= handler;
			}
		}

		/// <summary>
		/// Must run before Unity calls Start, which reads these fields. The timeout arrives in
		/// milliseconds and is kept in seconds, so 30000 becomes 30.
		/// </summary>
		internal void Initialize(string url, string method, byte[] postData, Hashtable headers, ResponseParser parser, int timeout)
		{
			this.url = url;
			this.postData = postData;
			this.headers = headers;
			this.timeout = timeout / 1000f;
			this.parser = parser;
		}

		public void Start()
		{
			this.startTime = UnityEngine.Time.realtimeSinceStartup;
			this.www = new WWW(this.url, this.postData, this.headers);
			this.StartCoroutine(this.GetCoroutine());
		}

		internal IEnumerator GetCoroutine()
		{
			return this;
		}

		#region IEnumerator Members

		public object Current
		{
			get
			{
				return this.current;
			}
		}

		public bool MoveNext()
		{
			if (this.IsPending())
			{
				this.current = new WaitForEndOfFrame();
				return true;
			}
			this.current = null;
			// Complete runs on the step that ends the coroutine, after waiting has stopped.
			this.Complete();
			return false;
		}

		private bool IsPending()
		{
			return this.www != null && !this.www.isDone && !this.IsTimedOut();
		}

		private void Complete()
		{
			// The timeout is checked first, so a response that arrives after the deadline is still
			// reported as 408 and its headers are not read.
			if (this.IsTimedOut())
			{
				this.SetErrorText(null);
				this.SetEncoding(null);
				this.SetStatusCode(HttpStatusCode.RequestTimeout);
				this.SetContentType("request timed out");
			}
			else
			{
				this.SetErrorText(HeaderReader.ReadStatusText(this.www.responseHeaders));
				this.SetEncoding(HeaderReader.ReadEncoding(this.www.responseHeaders));
				this.SetStatusCode(HeaderReader.ReadStatusCode(this.www.responseHeaders));
				this.SetContentType(HeaderReader.ReadContentType(this.www.responseHeaders));
			}

			if (this.www.isDone || this.IsTimedOut())
				EventDispatchHelper.Raise(this.completed, this, null);
		}

		public void Reset()
		{
			this.current = null;
		}

		#endregion

		internal byte[] GetBytes()
		{
			return this.www.bytes;
		}

		internal string GetError()
		{
			return this.www.error;
		}

		internal bool IsTimedOut()
		{
			// Compares elapsed real time, which Time.timeScale does not affect, with the limit in
			// seconds.
			return this.timeout < (UnityEngine.Time.realtimeSinceStartup - this.startTime);
		}

		internal string ErrorText()
		{
			return this.errorText;
		}

		private void SetErrorText(string value)
		{
			this.errorText = value;
		}

		internal ResponseParser Parser()
		{
			return this.parser;
		}

		internal Encoding Encoding()
		{
			return this.encoding;
		}

		private void SetEncoding(Encoding value)
		{
			this.encoding = value;
		}

		internal HttpStatusCode StatusCode()
		{
			return this.statusCode;
		}

		private void SetStatusCode(HttpStatusCode value)
		{
			this.statusCode = value;
		}

		internal string ContentType()
		{
			return this.contentType;
		}

		private void SetContentType(string value)
		{
			this.contentType = value;
		}

		internal static void ParseServerTime(string json, string eventKey, out DateTime serverTime, out string value)
		{
			// Empty strings are refused as well as null.
			if (String.IsNullOrEmpty(json))
				throw new System.ArgumentNullException("jsonString");
			if (String.IsNullOrEmpty(eventKey))
				throw new System.ArgumentNullException("eventKey");

			var parser = new JsonDocumentParser();
			var document = parser.Parse(json);

			value = document.GetMember(eventKey, null).GetString();
			// The date member holds milliseconds since the epoch, so it is divided by 1000; 1500
			// gives 1970-01-01 00:00:01.5. The result has Unspecified kind.
			serverTime = new DateTime(1970, 1, 1, 0, 0, 0).AddSeconds(document.GetMember("date", 0).GetNumber() / 1000);
		}

		internal static string BuildSignature(string eventKey, DateTime time, string value)
		{
			if (string.IsNullOrEmpty(eventKey))
				throw new System.ArgumentNullException("eventKey");
			if (string.IsNullOrEmpty(value))
				throw new System.ArgumentNullException("value");

			string result;
			// The writer is neither pretty nor compact, so members are separated by ", " and names
			// by ": ".
			using (var writer = new JsonWriter(false))
			{
				using (writer.OpenObject())
				{
					writer.WriteProperty(eventKey, value);
					// Gives whole milliseconds since 1970-01-01, rounded down, so 00:00:01.9996
					// gives 1999. The subtraction ignores Kind, so a local time is counted as if
					// it were UTC.
					writer.WriteProperty("date", Math.Floor((time - new DateTime(1970, 1, 1, 0, 0, 0)).TotalMilliseconds));
				}
				result = writer.ToString();
			}
			return result;
		}
	}
}
