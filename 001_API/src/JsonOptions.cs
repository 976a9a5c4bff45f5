/// <summary>
/// The type of JsonWriter's options field, which nothing sets or reads yet.
/// </summary>
internal sealed class JsonOptions
{
}
