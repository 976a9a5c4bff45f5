/*
 * Checks a JSON writer from end to end. Each test either builds output through the Write helper,
 * which creates a writer, runs the given calls and reads the text back, or calls the static date
 * formatter directly. The nested types are fixtures whose attributes decide which members
 * reflection writes and under what names. xUnit builds a new instance for each test, so the
 * Host.Reset call in the constructor runs before every test.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class JsonWriterTests
{
	public JsonWriterTests()
	{
		Host.Reset();
	}

	private enum Colour
	{
		Red
	}

	/// <summary>
	/// IncludeProperties is set but IncludeFields is not, and the expected output holds Prop and
	/// the attributed fields but not Unmarked. So only fields that carry JsonMemberInfo are written
	/// for this type.
	/// </summary>
	[JsonTypeInfo(IncludeProperties = true)]
	private class Reflected
	{
		public const int Constant = 1;
		public string Prop
		{
			get { return "p"; }
		}
		[JsonMemberInfo("renamed")]
		public int Field = 3;
		[JsonMemberInfo(OmitNull = true)]
		public string Omitted = null;
		[JsonMemberInfo(OmitNull = true)]
		public string Kept = "k";
		public int Unmarked = 4;
		public string this[int index]
		{
			get { return "indexed"; }
		}
	}

	[JsonTypeInfo(IncludeFields = true)]
	private class AllFields
	{
		public int A = 1;
		public object B = null;
	}

	/// <summary>
	/// ToString is read inside the using block, so the text is taken before the writer is disposed.
	/// </summary>
	private static string Write(bool prettyPrint, Action<JsonWriter> write)
	{
		using (var writer = new JsonWriter(prettyPrint))
		{
			write(writer);
			return writer.ToString();
		}
	}

	[Fact]
	public void WritesAnObjectWithNamesValuesAndAnArray()
	{
		var json = Write(false, w =>
		{
			using (w.OpenObject())
			{
				w.WriteProperty("name", "Ann");
				w.WriteProperty("score", 12.5);
				w.WriteName("tags");
				w.WriteCollection(new object[] { 1, "a", true, null });
			}
		});

		Assert.Equal("{\"name\": \"Ann\", \"score\": 12.5, \"tags\": [1, \"a\", true, null]}", json);
	}

	[Fact]
	public void OpenObjectReusesOneGuardForNestedAndRepeatedScopes()
	{
		IObjectWriter first = null;
		var json = Write(false, w =>
		{
			// The outer array lets two sibling objects be written one after the other. The second
			// one, opened and closed with nothing inside, comes out as {}.
			w.WriteStartArray();
			using (var outer = w.OpenObject())
			{
				first = outer;
				outer.WriteName("a");
				using (var inner = outer.OpenObject())
				{
					Assert.Same(outer, inner);
					inner.WriteProperty("b", 1);
				}
				outer.WriteProperty("c", "d");
			}
			using (var again = w.OpenObject())
				Assert.Same(first, again);
			w.WriteEndArray();
		});

		Assert.Equal("[{\"a\": {\"b\": 1}, \"c\": \"d\"}, {}]", json);
	}

	[Fact]
	public void PrettyOutputIndentsAndCompactOutputDropsSpaces()
	{
		Action<JsonWriter> write = w =>
		{
			w.WriteStartObject();
			w.WriteProperty("a", 1);
			w.WriteName("b");
			w.WriteCollection(new[] { 1, 2 });
			w.WriteName("e");
			w.WriteCollection(new int[0]);
			w.WriteEndObject();
		};

		// Replace turns CRLF line ends into LF so the check holds whatever newline the platform
		// uses. Pretty output indents four spaces per level, puts each array item on its own line
		// and keeps an empty array as [].
		Assert.Equal("{\n    \"a\": 1,\n    \"b\": [\n        1,\n        2\n    ],\n    \"e\": []\n}", Write(true, write).Replace("\r\n", "\n"));
		Assert.Equal("{\"a\":1,\"b\":[1,2],\"e\":[]}", Write(false, w =>
		{
			// Compact(true) also drops the single spaces that the default non-pretty mode puts
			// after colons and commas.
			w.Compact(true);
			write(w);
		}));
	}

	[Fact]
	public void DictionariesAndCollectionsWriteTheirValuesByType()
	{
		var dictionary = new Dictionary<string, object>
		{
			{ "s", "q\"\\\n\t\u0001" },
			{ "list", new ArrayList { 1.5f, 2.5m, Colour.Red, 'c', DBNull.Value } },
			{ "date", new DateTime(2008, 4, 10, 13, 30, 0, DateTimeKind.Utc) },
			{ "span", TimeSpan.FromMinutes(90) },
			{ "id", new Guid("0f8fad5b-d9cb-469f-a165-70867728950e") },
			{ "nested", new Hashtable { { "x", false } } }
		};

		Assert.Equal("{\"s\": \"q\\\"\\\\\\n\\t\\u0001\", \"list\": [1.5, 2.5, \"Red\", \"c\", null], "
			+ "\"date\": \"2008-04-10 13:30:00Z\", \"span\": \"01:30:00\", "
			+ "\"id\": \"0f8fad5b-d9cb-469f-a165-70867728950e\", \"nested\": {\"x\": false}}",
			Write(false, w => w.WriteDictionary(dictionary)));
	}

	[Fact]
	public void ReflectedObjectsFollowTheirAttributes()
	{
		// Fields come before properties; constants, indexers and null OmitNull members are left
		// out. IncludeFields writes unmarked fields, null ones too.
		Assert.Equal("[{\"renamed\": 3, \"Kept\": \"k\", \"Prop\": \"p\"}, {\"A\": 1, \"B\": null}]",
			Write(false, w => w.WriteCollection(new object[] { new Reflected(), new AllFields() })));
	}

	[Theory]
	[InlineData(DateFormat.Default, "1970-01-01 00:00:02Z")]
	[InlineData(DateFormat.JavaScript, "new Date(2000)")]
	[InlineData(DateFormat.UnixEpochSeconds, "2")]
	[InlineData(DateFormat.UnixEpochMilliseconds, "2000")]
	[InlineData(DateFormat.Ticks, "621355968020000000")]
	public void FormatsDatesInEachFormat(object format, string expected)
	{
		// Worked values for two seconds past the Unix epoch: 2 seconds, and 2000 milliseconds,
		// which is also the JavaScript form's argument. Ticks are 621355968000000000 at the epoch
		// plus 2 × 10,000,000 per second, giving 621355968020000000.
		Assert.Equal(expected, JsonWriter.FormatDateTime(new DateTime(1970, 1, 1, 0, 0, 2, DateTimeKind.Utc), (DateFormat) format));
	}

	[Fact]
	public void JavaScriptDatesBeforeTheEpochCountMonthsFromZero()
	{
		// Before the epoch, the JavaScript form becomes a constructor call with calendar parts and
		// a zero-based month, so the seventh month is written as 6. A time of exactly midnight
		// drops the time parts.
		Assert.Equal("new Date(1969,6,20,20,17,40,0)", JsonWriter.FormatDateTime(new DateTime(1969, 7, 20, 20, 17, 40, DateTimeKind.Utc), DateFormat.JavaScript));
		Assert.Equal("new Date(1969,11,31)", JsonWriter.FormatDateTime(new DateTime(1969, 12, 31, 0, 0, 0, DateTimeKind.Utc), DateFormat.JavaScript));
	}

	[Theory]
	[InlineData(DateFormat.UnixEpochSeconds)]
	[InlineData(DateFormat.UnixEpochMilliseconds)]
	[InlineData((DateFormat) 99)]
	public void EpochFormatsRejectEarlierDatesAndUnknownFormatsThrow(object format)
	{
		// Epoch seconds and milliseconds throw FormatException for a date before the epoch, and
		// the out-of-range value cast from 99 throws the same exception.
		Assert.Throws<FormatException>(() => JsonWriter.FormatDateTime(new DateTime(1969, 12, 31, 0, 0, 0, DateTimeKind.Utc), (DateFormat) format));
	}

	/// <summary>
	/// Steps: { } [ ] start and end, n a name, v a scalar value.
	/// </summary>
	[Theory]
	[InlineData("}", "Expected scope Object but found Nothing.")]
	[InlineData("{]", "Expected scope Array but found Object.")]
	[InlineData("n", "Expected scope Object but found Nothing.")]
	[InlineData("[n", "Expected scope Object but found Array.")]
	[InlineData("{v", "Expected scope Array but found Object.")]
	[InlineData("vv", "Expected scope Array but found Nothing.")]
	[InlineData("{{", "Scope Object not allowed here, found Object.")]
	[InlineData("{[", "Scope Object not allowed here, found Object.")]
	public void MisplacedWritesThrowScopeErrors(string steps, string message)
	{
		// Each case drives the writer one step at a time. The message names the scope the step
		// needs and the scope found: "[n" writes a name inside an array, where an object is
		// needed.
		var writer = new JsonWriter(false);
		Action run = () =>
		{
			foreach (var step in steps)
				switch (step)
				{
					case '{': writer.WriteStartObject(); break;
					case '}': writer.WriteEndObject(); break;
					case '[': writer.WriteStartArray(); break;
					case ']': writer.WriteEndArray(); break;
					case 'n': writer.WriteName("a"); break;
					default: writer.WriteValue(1); break;
				}
		};

		Assert.Equal(message, Assert.Throws<JsonScopeException>(run).Message);
	}
}
