using System;

/// <summary>
/// JsonWriter's misuse error: a value, name or closing bracket written where the innermost scope
/// does not allow it.
/// </summary>
internal sealed class JsonScopeException : InvalidOperationException
{
	public JsonScopeException(NodeKind expected, NodeKind actual)
		: this(expected, actual, true)
	{
	}

	/// <summary>
	/// With expected false, kind is the scope that is not allowed here.
	/// </summary>
	public JsonScopeException(NodeKind kind, NodeKind actual, bool expected)
		: base(expected
			? "Expected scope " + kind + " but found " + actual + "."
			: "Scope " + kind + " not allowed here, found " + actual + ".")
	{
	}
}
