// Stand-in for the device's account (the Google account an Android device is signed in with).
namespace AndroidAccount
{
	public static class DeviceAccount
	{
		/// <summary>Set by the host: the account's name, or null when the device has none.</summary>
		public static string Name;
	}
}
