using System.Collections;

/// <summary>
/// The object scope that JsonWriter.OpenObject hands out. The writer keeps one guard and reuses
/// it, so every Dispose writes the end of an object, and none disposes the writer itself: its text
/// is still read after the scope ends.
/// </summary>
internal sealed class JsonObjectScopeGuard : IObjectWriter
{
	private readonly IJsonWriter writer;

	public JsonObjectScopeGuard(IJsonWriter writer)
	{
		this.writer = writer;
	}

	public IObjectWriter Open()
	{
		this.writer.WriteStartObject();
		return this;
	}

	public void WriteProperty(string name, string value)
	{
		this.writer.WriteProperty(name, value);
	}

	public void WriteProperty(string name, double value)
	{
		this.writer.WriteProperty(name, value);
	}

	public void WriteName(string name)
	{
		this.writer.WriteName(name);
	}

	public IObjectWriter OpenObject()
	{
		return this.writer.OpenObject();
	}

	public void WriteCollection(IEnumerable items)
	{
		this.writer.WriteCollection(items);
	}

	public void WriteDictionary(IDictionary items)
	{
		this.writer.WriteDictionary(items);
	}

	public void Dispose()
	{
		this.writer.WriteEndObject();
	}
}
