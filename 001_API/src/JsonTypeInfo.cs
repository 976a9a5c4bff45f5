using System;
using System.Reflection;

/// <summary>
/// Marks a type that JsonWriter writes member by member. Members carrying JsonMemberInfo are
/// always written; IncludeFields and IncludeProperties add every other public field or property.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
internal sealed class JsonTypeInfo : Attribute
{
	public bool IncludeFields { get; set; }

	public bool IncludeProperties { get; set; }

	/// <summary>
	/// Only public instance members are written: a static field holding an instance of its own
	/// type would otherwise be written inside itself without end.
	/// </summary>
	public BindingFlags GetBindingFlags()
	{
		return BindingFlags.Instance | BindingFlags.Public;
	}
}
