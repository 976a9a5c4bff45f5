using System.Globalization;

/// <summary>
/// A string value. It may hold null, which GetString answers and WriteJson writes as null.
/// </summary>
internal class JsonString : JsonValueBase, IJsonWritable
{
	private string value;

	public JsonString(string value)
	{
		this.value = value;
	}

	protected override string AsString()
	{
		return this.value;
	}

	protected override double AsNumber()
	{
		// Used as a number, the text is read in the invariant culture: "2.5" reads as 2.5.
		return double.Parse(this.value, CultureInfo.InvariantCulture);
	}

	void IJsonWritable.WriteJson(IJsonWriter writer)
	{
		writer.WriteValue(this.value);
	}
}
