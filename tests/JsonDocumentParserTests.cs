/*
 * Checks JsonDocumentParser against well-formed and malformed JSON: objects, arrays, escaped
 * strings, numbers from small to past 64 bits, literals, defaults for missing members, and writing
 * documents back in one line or in an indented pretty form. Parse returns an IPropertyBag read
 * through GetMember, GetString and GetNumber, and ToString gives the compact one-line form.
 */
using System;
using Pridavex.CoreSocial.API;
using UnityEngine;
using Xunit;

public class JsonDocumentParserTests
{
	public JsonDocumentParserTests()
	{
		Host.Reset();
	}

	private static IPropertyBag Parse(string json)
	{
		return new JsonDocumentParser().Parse(json);
	}

	[Fact]
	public void ParsesAnObjectIntoMembers()
	{
		var document = Parse(" {\"name\": \"Ann\", \"score\": 12, \"tags\": [1, 2]} ");

		Assert.Equal("Ann", document.GetMember("name", null).GetString());
		Assert.Equal(12, document.GetMember("score", 0).GetNumber());
		// Arrays write back with a comma and a space between elements.
		Assert.Equal("[1, 2]", document.GetMember("tags", null).ToString());
	}

	[Fact]
	public void UnescapesStrings()
	{
		Assert.Equal("q\"\\/\b\f\n\r\t\u00e9", Parse("\"q\\\"\\\\\\/\\b\\f\\n\\r\\t\\u00E9\"").GetString());
	}

	[Theory]
	[InlineData("-7", -7d)]
	[InlineData("2147483648", 2147483648d)]
	[InlineData("18446744073709551615", 18446744073709551615d)]
	[InlineData("100000000000000000000", 1e20)]
	[InlineData("-0.125", -0.125d)]
	[InlineData("25E-1", 2.5d)]
	public void ParsesNumbersOfAnySize(string json, double expected)
	{
		// GetNumber returns a double, so values past the int and long ranges still parse and
		// compare against their nearest double.
		Assert.Equal(expected, Parse(json).GetNumber());
	}

	[Fact]
	public void IntegersBeyondIntKeepEveryDigit()
	{
		// ToString keeps the source digits, so 9007199254740993, which a double cannot hold
		// exactly, and both 64-bit extremes come back unchanged.
		Assert.Equal("[9007199254740993, -9223372036854775808, 18446744073709551615]",
			Parse("[9007199254740993,-9223372036854775808,18446744073709551615]").ToString());
	}

	[Fact]
	public void LiteralsBecomeBooleansAndNull()
	{
		var document = Parse("{\"yes\": true, \"no\": false, \"none\": null}");

		// true reads as the number 1, and false reads as the string "false".
		Assert.Equal(1, document.GetMember("yes", 0).GetNumber());
		Assert.Equal("false", document.GetMember("no", null).GetString());
		Assert.Equal("[true, false, null]", Parse("[true,false,null]").ToString());
	}

	[Theory]
	[InlineData("{\"none\": null}")]
	[InlineData("{}")]
	public void MissingOrNullMembersAnswerTheDefault(string json)
	{
		var document = Parse(json);

		// A null member and an absent one both answer the default given to GetMember, and a null
		// default gives a null string.
		Assert.Equal("d", document.GetMember("none", "d").GetString());
		Assert.Null(document.GetMember("none", null).GetString());
		Assert.Equal(5, document.GetMember("none", 5).GetNumber());
	}

	[Fact]
	public void ContainersHaveNoScalarView()
	{
		Assert.Throws<InvalidOperationException>(() => Parse("{}").GetString());
		Assert.Throws<InvalidOperationException>(() => Parse("{}").GetNumber());
		// Asking a container for a scalar, or an array for a member, throws instead of answering a
		// default.
		Assert.Throws<InvalidOperationException>(() => Parse("[]").GetMember("a", 0));
	}

	/// <summary>
	/// Each case breaks one rule: empty input, an unclosed object, an unquoted key, a missing colon
	/// or comma, a trailing comma, an open string, a raw newline, bad escapes, partial literals and
	/// numbers, a leading zero, and content after the value.
	/// </summary>
	[Theory]
	[InlineData("")]
	[InlineData("{")]
	[InlineData("{a: 1}")]
	[InlineData("{\"a\" 1}")]
	[InlineData("[1,]")]
	[InlineData("[1 2]")]
	[InlineData("\"open")]
	[InlineData("\"line\nbreak\"")]
	[InlineData("\"\\x\"")]
	[InlineData("\"\\u12\"")]
	[InlineData("tru")]
	[InlineData("-")]
	[InlineData("1.")]
	[InlineData("1e")]
	[InlineData("01")]
	[InlineData("[1] 2")]
	public void MalformedInputThrows(string json)
	{
		Assert.Throws<FormatException>(() => Parse(json));
	}

	[Fact]
	public void ParsedDocumentsWriteBackPrettyOrOnOneLine()
	{
		var json = "{\"player\": {\"name\": \"Ann\", \"id\": 4242}, \"empty\": {}, \"none\": []}";
		// Compact output puts ", " between members and ": " after keys, so this input round-trips
		// exactly, also through the pretty form.
		Assert.Equal(json, Parse(json).ToString());
		Assert.Equal(json, Parse(((JsonObjectNode) Parse(json)).ToString("pretty")).ToString());

		var array = Parse("[{\"a\":1,\"b\":[1,2],\"s\":\"x\\\"y\"},3]");

		Assert.Equal("[{\"a\": 1, \"b\": [1, 2], \"s\": \"x\\\"y\"}, 3]", array.ToString());
		// The pretty form indents four spaces per level with one element per line; CRLF is turned
		// into LF so the comparison holds whatever line ending the output uses.
		Assert.Equal("[\n    {\n        \"a\": 1,\n        \"b\": [\n            1,\n            2\n        ],\n        \"s\": \"x\\\"y\"\n    },\n    3\n]",
			((JsonArrayNode) array).ToString("pretty").Replace("\r\n", "\n"));
	}
}
