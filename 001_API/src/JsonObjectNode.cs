using System;
using System.Collections.Generic;

internal class JsonObjectNode : IJsonWritable, IPropertyBag
{
	private readonly Dictionary<string, object> members;

	/// <summary>
	/// Each member value must be an IPropertyBag or null (a JSON null).
	/// </summary>
	public JsonObjectNode(Dictionary<string, object> members)
	{
		this.members = members;
	}

	/// <summary>
	/// An object node has no scalar view, so GetString and GetNumber throw.
	/// </summary>
	string IPropertyBag.GetString()
	{
		throw new InvalidOperationException();
	}

	double IPropertyBag.GetNumber()
	{
		throw new InvalidOperationException();
	}

	/// <summary>
	/// A member that is absent or null answers the default as a node.
	/// </summary>
	IPropertyBag IPropertyBag.GetMember(string name, string defaultValue)
	{
		return this.Find(name) ?? new JsonString(defaultValue);
	}

	IPropertyBag IPropertyBag.GetMember(string name, double defaultValue)
	{
		return this.Find(name) ?? new JsonDouble(defaultValue);
	}

	private IPropertyBag Find(string name)
	{
		object value;
		this.members.TryGetValue(name, out value);
		return (IPropertyBag) value;
	}

	public string ToString(string format)
	{
		return JsonWriter.Format(this, format);
	}

	void IJsonWritable.WriteJson(IJsonWriter writer)
	{
		writer.WriteDictionary(this.members);
	}

	public override string ToString()
	{
		return this.ToString(null);
	}
}
