internal static class JsonDateConstants
{
	/// <summary>
	/// new DateTime(1970, 1, 1).Ticks
	/// </summary>
	public const long UnixEpochTicks = 621355968000000000L;
}
