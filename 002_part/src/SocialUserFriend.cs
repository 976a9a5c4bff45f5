/// <summary>
/// A Facebook friend of the player (or the player, shown like one).
/// </summary>
public class SocialUserFriend
{
	public string Id;
	public string Name;
	public string Picture;

	/// <summary>The url of the friend's picture at 128 by 128 pixels, from the graph.</summary>
	public string Picture128
	{
		get { return "http://graph.facebook.com/" + Id + "/picture?width=128&height=128"; }
	}
}
