/*
 * Serializes values to JSON text in a StringWriter by keeping a stack of JsonScope entries. Each
 * object or array pushes a scope, and WriteName pushes a member-value scope that the next value
 * pops; calls that do not fit the scope on top raise JsonScopeException. Separators, newlines and
 * four-space indents come from the top scope, driven by the pretty-print and compact flags.
 * WriteObject picks an output form by runtime type, falling back to attribute-driven reflection,
 * then dictionaries, then enumerables. The small JsonValueBase and JsonArrayNode types feed this
 * writer through IJsonWritable and are printed with Format.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

/// <summary>
/// Types that emit themselves through the writer; WriteObject, WriteCollection and WriteDictionary
/// hand such values to WriteJson before trying reflection or collection handling.
/// </summary>
internal interface IJsonWritable
{
	void WriteJson(IJsonWriter writer);
}

/// <summary>
/// Calls must nest: each start needs its matching end, and inside an object each value must follow
/// WriteName or be written whole with WriteProperty.
/// </summary>
internal sealed class JsonWriter : IDataWriter, IValueWriter, IObjectWriter, IJsonWriter, IDisposable
{
	private readonly TextWriter writer;
	/// <summary>
	/// The top entry is the innermost open container or pending member, and its kind decides which
	/// calls are legal next.
	/// </summary>
	private readonly Stack<JsonScope> scopes;
	/// <summary>
	/// Indent level given to the next object or array scope; it rises on each start and falls on
	/// each end.
	/// </summary>
	private int depth;
	/// <summary>
	/// Dispose closes the underlying writer only when this is set.
	/// </summary>
	private readonly bool ownsWriter;
	private JsonOptions options;
	private JsonObjectScopeGuard objectScope;
	private bool prettyPrint;
	/// <summary>
	/// Takes effect only when not pretty-printing: it drops the space after commas and colons.
	/// </summary>
	private bool compact;

	public JsonWriter(bool prettyPrint)
	{
		PrettyPrint(prettyPrint);
		this.writer = new StringWriter(CultureInfo.InvariantCulture);
		this.scopes = new Stack<JsonScope>();
		// Starting at 1 makes a top-level container's entries indent by four spaces and its
		// closing bracket sit at column zero.
		this.depth = 1;
		this.ownsWriter = true;
	}

	public override string ToString()
	{
		if (this.writer == null)
			return null;

		return this.writer.ToString();
	}

	public bool PrettyPrint()
	{
		return this.prettyPrint;
	}

	public void PrettyPrint(bool value)
	{
		this.prettyPrint = value;
	}

	public bool Compact()
	{
		return this.compact;
	}

	public void Compact(bool value)
	{
		this.compact = value;
	}

	/// <summary>
	/// An empty stack counts as Nothing, so closing a container when none is open throws.
	/// </summary>
	private JsonScope PopScope(NodeKind expected)
	{
		JsonScope result = null;
		var actual = NodeKind.Nothing;
		if (this.scopes.Count > 0)
		{
			result = this.scopes.Pop();
			actual = result.ScopeType();
		}

		if (actual != expected)
			throw new JsonScopeException(expected, actual);

		return result;
	}

	private JsonScope PeekScope(NodeKind expected)
	{
		if (this.scopes.Count == 0)
			throw new JsonScopeException(expected, NodeKind.Nothing);

		var actual = this.scopes.Peek().ScopeType();
		if (actual != expected)
			throw new JsonScopeException(expected, actual);

		if (this.scopes.Count > 0)
			return this.scopes.Peek();

		return null;
	}

	/// <summary>
	/// An empty stack reads as Nothing, so it fails the check unless one of the two kinds is
	/// Nothing.
	/// </summary>
	private JsonScope PeekScope(NodeKind expected, NodeKind alternative)
	{
		var actual = NodeKind.Nothing;
		if (this.scopes.Count > 0)
			actual = this.scopes.Peek().ScopeType();

		if (actual != expected && actual != alternative)
		{
			if (actual != expected)
				throw new JsonScopeException(expected, actual);

			throw new JsonScopeException(alternative, actual);
		}

		if (this.scopes.Count > 0)
			return this.scopes.Peek();

		return null;
	}

	/// <summary>
	/// Returns null at top level, so no separator is written. An object on top is refused because a
	/// container inside an object needs WriteName first.
	/// </summary>
	private JsonScope PeekParentScope(NodeKind excluded)
	{
		if (this.scopes.Count > 0)
		{
			var actual = this.scopes.Peek().ScopeType();
			if (actual == excluded)
				throw new JsonScopeException(excluded, actual, false);

			return this.scopes.Peek();
		}

		return null;
	}

	public void WriteStartObject()
	{
		var parent = this.PeekParentScope(NodeKind.Object);
		// The new scope takes the current depth, and the counter moves one level deeper for
		// anything the scope contains.
		this.scopes.Push(new JsonScope(NodeKind.Object, this.depth++));
		if (parent != null)
			parent.WriteSeparator(writer, parent.ScopeType() != NodeKind.MemberValue && this.PrettyPrint(), this.Compact());

		writer.Write('{');
	}

	public void WriteEndObject()
	{
		var scope = this.PopScope(NodeKind.Object);
		// A container opened as a member's value also completes that member, so its MemberValue
		// scope goes too. Without this, the next WriteName would find MemberValue on top instead
		// of Object and throw.
		if (this.scopes.Count > 0 && this.scopes.Peek().ScopeType() == NodeKind.MemberValue)
			this.scopes.Pop();

		if (scope != null)
			scope.WriteClosingIndent(writer, this.PrettyPrint());
		--this.depth;
		writer.Write('}');
	}

	/// <summary>
	/// One JsonObjectScopeGuard is reused per writer; BuildSignature disposes what Open returns in
	/// a using block.
	/// </summary>
	public IObjectWriter OpenObject()
	{
		if (this.objectScope == null)
			this.objectScope = new JsonObjectScopeGuard(this);

		return this.objectScope.Open();
	}

	public void WriteStartArray()
	{
		// Same nesting rule as WriteStartObject: an array cannot open directly inside an object.
		var parent = this.PeekParentScope(NodeKind.Object);
		this.scopes.Push(new JsonScope(NodeKind.Array, this.depth++));
		if (parent != null)
			parent.WriteSeparator(writer, parent.ScopeType() != NodeKind.MemberValue && this.PrettyPrint(), this.Compact());

		writer.Write('[');
	}

	public void WriteEndArray()
	{
		var scope = this.PopScope(NodeKind.Array);
		if (this.scopes.Count > 0 && this.scopes.Peek().ScopeType() == NodeKind.MemberValue)
			this.scopes.Pop();

		if (scope != null)
			scope.WriteClosingIndent(writer, this.PrettyPrint());
		--this.depth;
		writer.Write(']');
	}

	/// <summary>
	/// Writes a whole name-value pair without pushing a MemberValue scope. The value is written as
	/// given, so callers escape or format it first.
	/// </summary>
	private void WriteMember(string name, string value, bool quote)
	{
		var scope = PeekScope(NodeKind.Object);
		if (scope != null)
			scope.WriteSeparator(writer, this.PrettyPrint(), this.Compact());

		writer.Write('"');
		JsonStringEncoder.WriteEscaped(writer, name);
		writer.Write('"');
		if (this.Compact())
		{
			writer.Write(':');
		}
		else
		{
			writer.Write(": ");
		}

		if (quote)
			writer.Write('"');
		writer.Write(value);
		if (quote)
			writer.Write('"');
	}

	public void WriteProperty(string name, string value)
	{
		// A null string becomes the bare literal null, not a quoted string.
		if (value == null)
			this.WriteMember(name, "null", false);
		else
			this.WriteMember(name, JsonStringEncoder.Escape(value), true);
	}

	public void WriteProperty(string name, double value)
	{
		this.WriteMember(name, value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteName(string name)
	{
		// The pushed MemberValue scope shares the object's depth. It is removed by the next value,
		// or by the end of a container written as that value.
		var scope = this.PeekScope(NodeKind.Object);
		scope.WriteSeparator(writer, this.PrettyPrint(), this.Compact());
		this.scopes.Push(new JsonScope(NodeKind.MemberValue, this.depth));
		writer.Write('"');
		JsonStringEncoder.WriteEscaped(writer, name);
		writer.Write('"');
		if (this.Compact())
		{
			writer.Write(':');
		}
		else
		{
			writer.Write(": ");
		}
	}

	private void WriteRawValue(string value, bool quote)
	{
		// A value written with nothing open forms the whole document. The Nothing scope left
		// behind makes any later value call fail the Array/MemberValue check.
		if (this.scopes.Count == 0)
		{
			this.scopes.Push(new JsonScope(NodeKind.Nothing, -1));
			if (quote)
				writer.Write('"');
			writer.Write(value);
			if (quote)
				writer.Write('"');
			return;
		}

		var scope = this.PeekScope(NodeKind.Array, NodeKind.MemberValue);
		// Inside an array each value gets a separator and, when pretty, its own indented line.
		// After a member name, the MemberValue scope's first separator writes nothing.
		scope.WriteSeparator(this.writer, scope.ScopeType() != NodeKind.MemberValue && this.PrettyPrint(), this.Compact());
		// Popping returns the top to the enclosing object, ready for the next WriteName.
		if (scope.ScopeType() == NodeKind.MemberValue)
			this.scopes.Pop();

		if (quote)
			writer.Write('"');
		writer.Write(value);
		if (quote)
			writer.Write('"');
	}

	public void WriteValue(string value)
	{
		if (value == null)
			this.WriteRawValue("null", false);
		else
			this.WriteRawValue(JsonStringEncoder.Escape(value), true);
	}

	public void WriteValue(int value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(long value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(ulong value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(float value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(double value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(decimal value)
	{
		this.WriteRawValue(value.ToString(CultureInfo.InvariantCulture), false);
	}

	public void WriteValue(DateTime value)
	{
		// After conversion to UTC this gives a quoted text such as "2001-02-03 04:05:06Z".
		this.WriteRawValue(FormatDateTime(value, DateFormat.Default), true);
	}

	public void WriteValue(TimeSpan value)
	{
		// For example, one day and two hours is written as "1.02:00:00".
		this.WriteRawValue(FormatTimeSpan(value), true);
	}

	public void WriteValue(bool value)
	{
		this.WriteRawValue(FormatBoolean(value), false);
	}

	public void WriteValue(Guid value)
	{
		this.WriteRawValue(JsonStringEncoder.Escape(FormatGuid(value)), true);
	}

	public void WriteValue()
	{
		this.WriteRawValue("null", false);
	}

	internal static string FormatDateTime(DateTime value, DateFormat format)
	{
		// Local and Unspecified values are shifted by the machine's time zone before any format is
		// applied.
		var utc = value.ToUniversalTime();

		long milliseconds = 0;

		switch (format)
		{
			case DateFormat.Default:
				// The "u" pattern keeps whole seconds only and drops any fraction.
				return utc.ToString("u", CultureInfo.InvariantCulture);
			case DateFormat.JavaScript:

				// One second after the epoch gives "new Date(1000)".
				milliseconds = (utc.Ticks - JsonDateConstants.UnixEpochTicks) / TimeSpan.TicksPerMillisecond;
				// Before the epoch, the millisecond form gives way to the constructor form with a
				// zero-based month. For example, 1969-12-31 at midnight UTC gives "new
				// Date(1969,11,31)", and any time of day adds hour, minute, second and millisecond
				// arguments.
				if (milliseconds < 0)
					if (utc.Ticks % TimeSpan.TicksPerDay == 0)
						return "new Date(" + utc.Year + "," + (utc.Month - 1) + "," +
						       utc.Day + ")";
					else
						return "new Date(" + utc.Year + "," + (utc.Month - 1) + "," +
						       utc.Day + "," + utc.Hour + "," + utc.Minute + "," +
						       utc.Second + "," + utc.Millisecond + ")";
				return "new Date(" + milliseconds + ")";
			case DateFormat.UnixEpochSeconds:
				// Dates before the epoch are refused. The integer division truncates, so 1.9
				// seconds after the epoch gives "1".
				if (utc.Ticks < JsonDateConstants.UnixEpochTicks)
					throw new FormatException("Local time must be after the Unix epoch.");

				var seconds = (utc.Ticks - JsonDateConstants.UnixEpochTicks) / TimeSpan.TicksPerSecond;
				return seconds.ToString();
			case DateFormat.UnixEpochMilliseconds:
				if (utc.Ticks < JsonDateConstants.UnixEpochTicks)
					throw new FormatException("Local time must be after the Unix epoch.");

				milliseconds = (utc.Ticks - JsonDateConstants.UnixEpochTicks) / TimeSpan.TicksPerMillisecond;
				return milliseconds.ToString();
			case DateFormat.Ticks:
				// Counts 100-nanosecond units since 0001-01-01, taken in UTC.
				return utc.Ticks.ToString();
			default:
				throw new FormatException("Unknown DateTime output format: " + format + ".");
		}
	}

	internal static string FormatTimeSpan(TimeSpan value)
	{
		// Default standard format is:
		//   [-][d.]hh:mm:ss[.fffffff]
		return value.ToString();
	}

	internal static string FormatBoolean(bool value)
	{
		return value ? "true" : "false";
	}

	internal static string FormatGuid(Guid value)
	{
		return value.ToString("d");
	}

	private void WriteObject(object value)
	{
		// Order matters here. Strings are caught before the IEnumerable branch, which would
		// otherwise write them as arrays of characters, and IJsonWritable wins over the type
		// attribute. Both null and DBNull become null, and enums are written as their quoted
		// ToString text.
		if (value is float)
			this.WriteValue((float) value);
		else if (value is double)
			this.WriteValue((double) value);
		else if (value is decimal)
			this.WriteValue((decimal) value);
		else if (value is DateTime)
			this.WriteValue((DateTime) value);
		else if (value is TimeSpan)
			this.WriteValue((TimeSpan) value);
		else if (value is bool)
			this.WriteValue((bool) value);
		else if (value == null)
			this.WriteValue();
		else if (value is DBNull)
			this.WriteValue();
		else if (value is string || value is char)
			this.WriteValue(value.ToString());
		else if (value is Guid)
			this.WriteValue((Guid) value);
		else if (value is Enum)
			this.WriteValue(value.ToString());
		else if (value is IJsonWritable)
			((IJsonWritable) value).WriteJson(this);
		else
		{
			// Types not matched above reach this branch, such as boxed int or long. Those without
			// a JsonTypeInfo attribute that are neither dictionaries nor enumerables are written
			// as their unquoted ToString text.
			var type = value.GetType();
			var typeInfo = JsonReflection.GetTypeAttribute<JsonTypeInfo>(type);
			if (typeInfo != null)
				this.WriteReflected(value, type, typeInfo);
			else if (value is IDictionary)
				this.WriteDictionary((IDictionary) value);
			else if (value is IEnumerable)
				this.WriteCollection((IEnumerable) value);
			else
				this.WriteRawValue(value.ToString(), false);
		}
	}

	/// <summary>
	/// Uses the same precedence as WriteObject: self-writing first, then reflection through the
	/// attribute, and only then a plain array whose items each go back through WriteObject.
	/// </summary>
	public void WriteCollection(IEnumerable collection)
	{
		if (collection == null)
			throw new ArgumentNullException("enumerable");

		if (collection is IJsonWritable) {
			((IJsonWritable) collection).WriteJson(this);
			return;
		}

		var type = collection.GetType();
		var typeInfo = JsonReflection.GetTypeAttribute<JsonTypeInfo>(type);
		if (typeInfo != null)
		{
			this.WriteReflected(collection, type, typeInfo);
			return;
		}

		this.WriteStartArray();
		foreach (var item in collection)
			this.WriteObject(item);
		this.WriteEndArray();
	}

	/// <summary>
	/// Keys are written through ToString, so an int key 5 becomes the name "5". Values go through
	/// WriteObject and may nest.
	/// </summary>
	public void WriteDictionary(IDictionary dictionary)
	{
		if (dictionary == null)
			throw new ArgumentNullException("dictionary");

		if (dictionary is IJsonWritable) {
			((IJsonWritable) dictionary).WriteJson(this);
			return;
		}

		var type = dictionary.GetType();
		var typeInfo = JsonReflection.GetTypeAttribute<JsonTypeInfo>(type);
		if (typeInfo != null)
		{
			this.WriteReflected(dictionary, type, typeInfo);
			return;
		}
		
		this.WriteStartObject();
		foreach (DictionaryEntry entry in dictionary)
		{
			this.WriteName(entry.Key.ToString());
			this.WriteObject(entry.Value);
		}
		this.WriteEndObject();
	}

	private void WriteField(string name, object value, JsonMemberInfo member)
	{
		// A member is skipped only when its attribute sets OmitNull and the value is null. Without
		// an attribute, the member is written under its declared name.
		if (member == null || !member.OmitNull || member.OmitNull && value != null)
		{
			this.WriteName(member == null || string.IsNullOrEmpty(member.GetName()) ? name : member.GetName());
			this.WriteObject(value);
		}
	}

	private void WriteReflected(object value, Type type, JsonTypeInfo typeInfo)
	{
		if (value == null)
			throw new ArgumentNullException("value");
		if (type == null)
			throw new ArgumentNullException("type");
		if (typeInfo == null)
			throw new ArgumentNullException("serialization");

		// The type attribute supplies the binding flags. All fields are written before all
		// properties.
		var fields = JsonReflection.GetFields(type, typeInfo.GetBindingFlags());
		var properties = JsonReflection.GetProperties(type, typeInfo.GetBindingFlags());

		this.WriteStartObject();
		foreach (var field in fields)
		{
			// Constants (literal fields) are left out of the output.
			if(field.IsLiteral)
				continue;

			var attribute = JsonReflection.GetFieldAttribute<JsonMemberInfo>(field);
			// A field is written if it carries a JsonMemberInfo attribute or if the type opts in
			// to all fields.
			if (attribute != null || typeInfo.IncludeFields)
				this.WriteField(field.Name, field.GetValue(value), attribute);
		}
		foreach (var property in properties)
		{
			// Write-only properties are skipped, since they have no getter to call.
			if (!property.CanRead)
				continue;

			var attribute = JsonReflection.GetPropertyAttribute<JsonMemberInfo>(property);
			if (attribute != null || typeInfo.IncludeProperties)
				this.WriteField(property.Name, property.GetValue(value, null), attribute);
		}
		this.WriteEndObject();
	}

	~JsonWriter()
	{
		this.Dispose(false);
	}

	/// <summary>
	/// Only an explicit Dispose closes the writer; the finalizer path leaves managed objects alone.
	/// </summary>
	private void Dispose(bool disposing)
	{
		if (disposing && this.writer != null && this.ownsWriter)
			this.writer.Close();
	}

	#region IDisposable Members
	public void Dispose()
	{
		GC.SuppressFinalize(this);
		this.Dispose(true);
	}
	#endregion

	/// <summary>
	/// A node as JSON text, indented when the format asks for it ("pretty"), else on one line.
	/// </summary>
	public static string Format(IJsonWritable node, string format)
	{
		var prettyPrint = JsonFormatOptions.IsIndented(format);
		// Each call gets a fresh writer, disposed in finally even if WriteJson throws. The text is
		// read before disposal.
		var writer = new JsonWriter(prettyPrint);
		try
		{
			node.WriteJson(writer);
			return writer.ToString();
		}
		finally
		{
			writer.Dispose();
		}
	}

	
}

/// <summary>
/// Per-container bookkeeping: the container's kind, the indent level for its entries, and how many
/// entries have been separated so far.
/// </summary>
internal sealed class JsonScope
{
	private NodeKind scopeType;
	private int depth;
	private int count;

	public JsonScope(NodeKind scopeType, int depth)
	{
		this.SetScopeType(scopeType);
		this.SetDepth(depth);
		this.SetCount(0);
	}

	public NodeKind ScopeType()
	{
		return this.scopeType;
	}

	private void SetScopeType(NodeKind value)
	{
		this.scopeType = value;
	}

	public int Depth()
	{
		return this.depth;
	}

	private void SetDepth(int value)
	{
		this.depth = value;
	}

	public int Count()
	{
		return this.count;
	}

	private void SetCount(int value)
	{
		this.count = value;
	}

	/// <summary>
	/// Called before every entry. With pretty printing at depth 1, the first entry gets a newline
	/// and four spaces, and later ones get a comma, a newline and four spaces. Without pretty
	/// printing, the first entry gets nothing and later ones get ", " or ",".
	/// </summary>
	public bool WriteSeparator(TextWriter writer, bool prettyPrint, bool compact)
	{
		this.SetCount(this.Count() + 1);
		if (this.Count() > 1)
		{
			if (prettyPrint)
			{
				writer.WriteLine(',');
				if (this.Depth() > 0)
				{
					writer.Write(new string(' ', this.Depth() * 4));
				}
			}
			else
			{
				if (compact)
				{
					writer.Write(',');
				}
				else
				{
					writer.Write(", ");
				}
				return true;
			}
			return false;
		}

		if (prettyPrint)
		{
			writer.WriteLine();
			if (this.Depth() > 0)
			{
				writer.Write(new string(' ', this.Depth() * 4));
			}
		}
		return false;
	}

	/// <summary>
	/// Puts the closer on its own line, one level shallower than the entries: depth 2 indents it by
	/// four spaces, depth 1 by none.
	/// </summary>
	public void WriteClosingIndent(TextWriter writer, bool prettyPrint)
	{
		if (prettyPrint && this.Count() > 0)
		{
			writer.WriteLine();
			if (this.Depth() > 1)
			{
				writer.Write(new string(' ', this.Depth() * 4 - 4));
			}
		}
	}
}

internal class JsonArrayNode : IJsonWritable, IPropertyBag
{
	private readonly IList<IPropertyBag> items;
	public JsonArrayNode(ICollection<object> values)
	{
		// Each value must be an IPropertyBag or the cast throws InvalidCastException. Items keep
		// the collection's enumeration order.
		var array = new IPropertyBag[values.Count];
		var index = 0;
		foreach (var value in values)
			array[index++] = (IPropertyBag) value;

		this.items = array;
	}

	string IPropertyBag.GetString()
	{
		throw new InvalidOperationException();
	}

	double IPropertyBag.GetNumber()
	{
		throw new InvalidOperationException();
	}

	IPropertyBag IPropertyBag.GetMember(string name, string defaultValue)
	{
		throw new InvalidOperationException();
	}

	IPropertyBag IPropertyBag.GetMember(string name, double defaultValue)
	{
		throw new InvalidOperationException();
	}

	public string ToString(string format)
	{
		return JsonWriter.Format(this, format);
	}

	void IJsonWritable.WriteJson(IJsonWriter writer)
	{
		// The items list is a plain array, not IJsonWritable, so WriteCollection writes a JSON
		// array and sends each element through WriteObject.
		writer.WriteCollection(this.items);
	}

	public override string ToString()
	{
		return this.ToString(null);
	}
}

/// <summary>
/// Base for scalar nodes. The string and number getters route to AsString and AsNumber, while
/// member lookups throw because a scalar has no members.
/// </summary>
internal abstract class JsonValueBase : IPropertyBag
{
	protected abstract string AsString();

	protected abstract double AsNumber();

	string IPropertyBag.GetString()
	{
		return this.AsString();
	}

	double IPropertyBag.GetNumber()
	{
		return this.AsNumber();
	}

	IPropertyBag IPropertyBag.GetMember(string name, string defaultValue)
	{
		throw new InvalidOperationException();
	}

	IPropertyBag IPropertyBag.GetMember(string name, double defaultValue)
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// The format argument is ignored, so scalars always print their plain text.
	/// </summary>
	public string ToString(string format)
	{
		return this.AsString();
	}

	public override string ToString()
	{
		return AsString();
	}
}

internal class JsonDecimal : JsonValueBase, IJsonWritable
{
	private decimal value;

	public JsonDecimal(decimal value)
	{
		this.value = value;
	}

	protected override string AsString()
	{
		return this.value.ToString(CultureInfo.InvariantCulture);
	}

	protected override double AsNumber()
	{
		// The conversion to double can lose digits beyond double precision.
		return (double)this.value;
	}

	void IJsonWritable.WriteJson(IJsonWriter writer)
	{
		writer.WriteValue(this.value);
	}
}

internal class JsonBoolean : JsonValueBase, IJsonWritable
{
	private bool value;

	public JsonBoolean(bool value)
	{
		this.value = value;
	}

	protected override string AsString()
	{
		return value ? "true" : "false";
	}

	protected override double AsNumber()
	{
		// Read as a number, true gives 1 and false gives 0.
		return value ? 1 : 0;
	}

	void IJsonWritable.WriteJson(IJsonWriter writer)
	{
		writer.WriteValue(this.value);
	}
}

internal class JsonDouble : JsonValueBase, IJsonWritable
{
	private double value;

	public JsonDouble(double value)
	{
		this.value = value;
	}

	protected override string AsString()
	{
		return this.value.ToString(CultureInfo.InvariantCulture);
	}

	protected override double AsNumber()
	{
		return this.value;
	}

	void IJsonWritable.WriteJson(IJsonWriter writer)
	{
		writer.WriteValue(this.value);
	}
}

internal class JsonInteger : JsonValueBase, IJsonWritable
{
	private int value;

	public JsonInteger(int value)
	{
		this.value = value;
	}

	protected override string AsString()
	{
		return this.value.ToString(CultureInfo.InvariantCulture);
	}

	protected override double AsNumber()
	{
		return this.value;
	}

	void IJsonWritable.WriteJson(IJsonWriter writer)
	{
		writer.WriteValue(this.value);
	}
}
