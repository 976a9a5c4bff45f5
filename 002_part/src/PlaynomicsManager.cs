using PlaynomicsSDK;

/// <summary>
/// Reports to the Playnomics analytics.
/// </summary>
public static class PlaynomicsManager
{
	public static void SendUserInfo(SocialUserData data)
	{
		Playnomics.UserInfo(data.Id, data.Gender, data.Birthday, data.Location);
	}
}
