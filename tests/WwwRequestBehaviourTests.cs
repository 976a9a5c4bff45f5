/*
 * Tests WwwRequestBehaviour against a local HttpListener: one completion with status, status text,
 * content type and encoding taken from the response headers, and a timeout measured on the host's
 * frame clock. HeaderReader is also checked on its own with header dictionaries. The completion
 * handler records each sender, so the list shows how often a request completed.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Pridavex.CoreSocial.API;
using UnityEngine;
using Xunit;

public class WwwRequestBehaviourTests : IDisposable
{
	private readonly HttpListener listener = new HttpListener();
	private readonly string url;
	private readonly List<object> senders = new List<object>();

	public WwwRequestBehaviourTests()
	{
		Host.Reset();
		// Port 0 makes the system pick a free loopback port. The probe is then stopped so the
		// HttpListener can take that port.
		var probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		this.url = "http://127.0.0.1:" + ((IPEndPoint) probe.LocalEndpoint).Port + "/";
		probe.Stop();
		this.listener.Prefixes.Add(this.url);
		this.listener.Start();
	}

	public void Dispose()
	{
		this.listener.Close();
	}

	private WwwRequestBehaviour StartRequest(int timeout)
	{
		var request = new GameObject("request").AddComponent<WwwRequestBehaviour>();
		// The timeout is in milliseconds; with 500 and 0.25 s frames, it is passed only in the
		// fifth frame.
		request.Initialize(this.url, "GET", null, null, null, timeout);
		request.AddCompleted((sender, args) =>
		{
			// Completion is reported with null event arguments in both the response and the
			// timeout case.
			Assert.Null(args);
			this.senders.Add(sender);
		});
		return request;
	}

	[Fact]
	public void CompletesOnceWithWhatTheResponseHeadersSay()
	{
		// The listener answers one request, in the background, with a 404 and a JSON body.
		Task.Run(() =>
		{
			var context = this.listener.GetContext();
			context.Response.StatusCode = 404;
			context.Response.StatusDescription = "Not Found";
			context.Response.ContentType = "application/json; charset=utf-8";
			context.Response.Close(Encoding.UTF8.GetBytes("{}"), false);
		});
		var request = this.StartRequest(60000);

		Assert.True(Host.RunUntil(() => this.senders.Count > 0, 0.01f, 5000));
		// One more frame after completion shows that the handler is not called a second time.
		Host.Frame(0.01f);

		Assert.Equal(new object[] { request }, this.senders);
		Assert.Equal(HttpStatusCode.NotFound, request.StatusCode());
		Assert.Equal("Not Found", request.ErrorText());
		Assert.Equal(Encoding.UTF8.WebName, request.Encoding().WebName);
		// The charset parameter is cut from the content type and turned into the encoding.
		Assert.Equal("application/json", request.ContentType());
	}

	[Fact]
	public void TimesOutOnlyOnceTheClockPassesTheTimeout()
	{
		// The listener never answers. Start runs in frame 1 (0.25 s); 0.5 s later is not yet
		// past the timeout, 0.75 s later is.
		var request = this.StartRequest(500);
		for (var frame = 1; frame <= 3; frame++)
			Host.Frame(0.25f);
		Assert.Empty(this.senders);

		Host.Frame(0.25f);
		Host.Frame(0.25f);

		// Just one completion after 1.25 s of frames.
		Assert.Single(this.senders);
		Assert.Equal(HttpStatusCode.RequestTimeout, request.StatusCode());
		// A timeout is reported as status 408, with the message in the content type, and with no
		// status text and no encoding.
		Assert.Equal("request timed out", request.ContentType());
		Assert.Null(request.ErrorText());
		Assert.Null(request.Encoding());
	}

	[Theory]
	[InlineData("status", "HTTP/1.1 200 OK", "Content-Type", "text/html;Charset=\"ISO-8859-1\"", 200, "OK", "text/html", "iso-8859-1")]
	[InlineData("STATUS", "HTTP/1.1 500 Internal Server Error", "CONTENT-TYPE", "text/plain; charset=no-such", 500, "Internal Server Error", "text/plain", null)]
	[InlineData("STATUS", "HTTP/1.1", "CONTENT-TYPE", "text/plain", 0, null, "text/plain", null)]
	[InlineData("OTHER", "", "OTHER2", "", 0, null, null, null)]
	public void HeaderReaderReadsAnyCaseAndAnswersNothingForWhatIsMissing(string statusName, string status, string typeName, string type, int code, string text, string contentType, string encoding)
	{
		// Header names are matched in any case. Row 1 reads a quoted charset after "Charset=", row
		// 2 gives no encoding for an unknown charset, row 3 gives code 0 and no text for a status
		// line without a code, and row 4 gives all empty results when both headers are missing.
		var headers = new Dictionary<string, string> { { statusName, status }, { typeName, type } };

		Assert.Equal(code, (int) HeaderReader.ReadStatusCode(headers));
		Assert.Equal(text, HeaderReader.ReadStatusText(headers));
		Assert.Equal(contentType, HeaderReader.ReadContentType(headers));
		Assert.Equal(encoding, HeaderReader.ReadEncoding(headers) == null ? null : HeaderReader.ReadEncoding(headers).WebName);
	}
}
