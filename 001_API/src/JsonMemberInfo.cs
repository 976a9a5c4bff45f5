using System;

/// <summary>
/// Marks a field or property that JsonWriter writes. A non-empty name replaces the member's own;
/// OmitNull leaves the member out while its value is null.
/// </summary>
[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
internal sealed class JsonMemberInfo : Attribute
{
	private readonly string name;

	public JsonMemberInfo(string name = null)
	{
		this.name = name;
	}

	public bool OmitNull { get; set; }

	public string GetName()
	{
		return this.name;
	}
}
