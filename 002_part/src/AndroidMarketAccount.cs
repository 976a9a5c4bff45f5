using AndroidAccount;

/// <summary>
/// The account the Android device is signed in with.
/// </summary>
public static class AndroidMarketAccount
{
	/// <summary>The account's name; null when the device has none.</summary>
	public static string GetUserName()
	{
		return DeviceAccount.Name;
	}
}
