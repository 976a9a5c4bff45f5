using System.Globalization;
using System.IO;

/// <summary>
/// Escapes string content for JSON: quotes, backslashes and control characters. The surrounding
/// quotes are left to the caller.
/// </summary>
internal static class JsonStringEncoder
{
	public static string Escape(string value)
	{
		var writer = new StringWriter(CultureInfo.InvariantCulture);
		WriteEscaped(writer, value);
		return writer.ToString();
	}

	public static void WriteEscaped(TextWriter writer, string value)
	{
		foreach (var c in value)
		{
			switch (c)
			{
				case '"':
					writer.Write("\\\"");
					break;
				case '\\':
					writer.Write("\\\\");
					break;
				case '\n':
					writer.Write("\\n");
					break;
				case '\r':
					writer.Write("\\r");
					break;
				case '\t':
					writer.Write("\\t");
					break;
				default:
					// Any other control character below U+0020 goes as \uXXXX.
					if (c < ' ')
						writer.Write("\\u" + ((int) c).ToString("x4", CultureInfo.InvariantCulture));
					else
						writer.Write(c);
					break;
			}
		}
	}
}
