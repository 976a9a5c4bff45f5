/*
 * BuildSignature writes a JSON object holding the value under the event key and a "date" in whole
 * milliseconds since 1970-01-01, and ParseServerTime reads both back from such text. The tests
 * cover a round trip, present-day precision, which empty arguments are rejected, and what a
 * missing member yields. Each test starts from Host.Reset.
 */
using System;
using Pridavex.CoreSocial.API;
using UnityEngine;
using Xunit;

public class ServerTimeSignatureTests
{
	public ServerTimeSignatureTests()
	{
		Host.Reset();
	}

	[Fact]
	public void ASignedMessageRoundTrips()
	{
		// 15009000 ticks is 1500.9 ms, written as "date": 1500, so the part below a millisecond is
		// dropped and 00:00:01.500 comes back.
		var message = WwwRequestBehaviour.BuildSignature("ev", new DateTime(1970, 1, 1).AddTicks(15009000), "v\"x");
		DateTime time;
		string value;
		WwwRequestBehaviour.ParseServerTime(message, "ev", out time, out value);

		// The quote inside the value is escaped in the JSON and unescaped again on parsing.
		Assert.Equal("{\"ev\": \"v\\\"x\", \"date\": 1500}", message);
		Assert.Equal("v\"x", value);
		Assert.Equal(new DateTime(1970, 1, 1, 0, 0, 1, 500), time);
	}

	[Fact]
	public void PresentDayTimesKeepTheirMilliseconds()
	{
		var sent = new DateTime(2024, 5, 1, 12, 30, 15, 250);
		DateTime time;
		string value;
		WwwRequestBehaviour.ParseServerTime(WwwRequestBehaviour.BuildSignature("score", sent, "1200"), "score", out time, out value);

		Assert.Equal(sent, time);
	}

	[Theory]
	[InlineData("", "v", "eventKey")]
	[InlineData("ev", null, "value")]
	public void BuildSignatureRejectsEmptyArguments(string eventKey, string value, string parameter)
	{
		// An empty key counts as missing just as a null value does, and the exception names the
		// argument.
		Assert.Equal(parameter, Assert.Throws<ArgumentNullException>(() => WwwRequestBehaviour.BuildSignature(eventKey, DateTime.Now, value)).ParamName);
	}

	[Theory]
	[InlineData(null, "ev", "jsonString")]
	[InlineData("{}", "", "eventKey")]
	public void ParseServerTimeRejectsEmptyArguments(string json, string eventKey, string parameter)
	{
		DateTime time;
		string value;
		Assert.Equal(parameter, Assert.Throws<ArgumentNullException>(() => WwwRequestBehaviour.ParseServerTime(json, eventKey, out time, out value)).ParamName);
	}

	[Fact]
	public void MissingMembersGiveNullAndTheEpoch()
	{
		DateTime time;
		string value;
		// With neither member present, the value is null and the time is the epoch itself.
		WwwRequestBehaviour.ParseServerTime("{\"other\": 1}", "ev", out time, out value);

		Assert.Null(value);
		Assert.Equal(new DateTime(1970, 1, 1), time);
	}
}
