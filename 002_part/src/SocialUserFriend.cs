/// <summary>
/// A Facebook friend of the player (or the player, shown like one).
/// </summary>
public class SocialUserFriend
{
	public string Id;
	public string Name;
	public string Picture;

	/// <summary>The picture's url; the friends query asks for it at 128 pixels.</summary>
	public string Picture128
	{
		get { return Picture; }
	}
}
