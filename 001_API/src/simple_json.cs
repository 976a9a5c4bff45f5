/*
 * Declares only contracts, with no implementations: IValueAccessor resolves a path to an
 * IPropertyBag, optionally under a NumericConversion, and each bag yields a string, a number or a
 * named member. The writer interfaces build value, object and structural writing on IDataWriter,
 * IJsonWriter combines them all, and every writer is disposable.
 */
using System.Collections;

internal enum NodeKind
{
    Nothing,
    Object,
    Array,
    MemberValue
}
interface IPropertyBag
{
    string GetString();
    double GetNumber();
    /// <summary>
    /// The member getters answer the default when the member is missing.
    /// </summary>
    IPropertyBag GetMember(string name, string defaultValue);
    IPropertyBag GetMember(string name, double defaultValue);
}
interface IValueAccessor
{
    IPropertyBag Lookup(string path);
    /// <summary>
    /// This overload is where NumericConversion enters the lookup contract.
    /// </summary>
    IPropertyBag Lookup(string path, NumericConversion conversion);
}
interface IDataWriter : System.IDisposable
{
    IObjectWriter OpenObject();
    void WriteCollection(IEnumerable items);
    void WriteDictionary(IDictionary items);
}
interface IValueWriter : IDataWriter, System.IDisposable
{
    void WriteValue(string value);
    void WriteValue(int value);
    void WriteValue(long value);
    void WriteValue(ulong value);
    void WriteValue(float value);
    void WriteValue(double value);
    void WriteValue(decimal value);
    void WriteValue(System.DateTime value);
    void WriteValue(System.TimeSpan value);
    void WriteValue(bool value);
    void WriteValue(System.Guid value);
    /// <summary>
    /// The parameterless overload is the only WriteValue that takes no argument.
    /// </summary>
    void WriteValue();
}
interface IObjectWriter : IDataWriter, System.IDisposable
{
    void WriteProperty(string name, string value);
    void WriteProperty(string name, double value);
    void WriteName(string name);
}
/// <summary>
/// IJsonWriter adds paired start and end calls for objects and arrays to the three writer roles.
/// </summary>
interface IJsonWriter : IDataWriter, IValueWriter, IObjectWriter, System.IDisposable
{
    void WriteStartObject();
    void WriteEndObject();
    void WriteStartArray();
    void WriteEndArray();
}
enum NumericConversion
{
    Default,
    AsInt32,
    AsInt64,
    AsDouble,
    AsDecimal
}
enum DateFormat
{
    Default,
    JavaScript,
    UnixEpochSeconds,
    UnixEpochMilliseconds,
    Ticks
}
