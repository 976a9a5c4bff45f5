internal static class JsonFormatOptions
{
	/// <summary>
	/// "pretty" asks for indented output; any other format, null included, for one line.
	/// </summary>
	public static bool IsIndented(string format)
	{
		return format == "pretty";
	}
}
