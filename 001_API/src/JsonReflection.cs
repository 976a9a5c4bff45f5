using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

/// <summary>
/// The reflection JsonWriter uses for types marked with JsonTypeInfo. Each attribute getter
/// answers null when the attribute is absent.
/// </summary>
internal static class JsonReflection
{
	public static T GetTypeAttribute<T>(Type type) where T : Attribute
	{
		return (T) Attribute.GetCustomAttribute(type, typeof(T));
	}

	public static T GetFieldAttribute<T>(FieldInfo field) where T : Attribute
	{
		return (T) Attribute.GetCustomAttribute(field, typeof(T));
	}

	public static T GetPropertyAttribute<T>(PropertyInfo property) where T : Attribute
	{
		return (T) Attribute.GetCustomAttribute(property, typeof(T));
	}

	public static IEnumerable<FieldInfo> GetFields(Type type, BindingFlags flags)
	{
		return type.GetFields(flags);
	}

	/// <summary>
	/// Indexers are left out: they have no value without an index.
	/// </summary>
	public static IEnumerable<PropertyInfo> GetProperties(Type type, BindingFlags flags)
	{
		return type.GetProperties(flags).Where(property => property.GetIndexParameters().Length == 0);
	}
}
