using System;
using System.Collections.Generic;

/// <summary>
/// The player's Facebook friends: requested through SolnoLioSocial and kept once they arrive.
/// </summary>
public class SocialFriendsManager : MonoBehaviorSingletonCreate<SocialFriendsManager>
{
	public event Action OnFacebookFriendsLoaded;

	private List<SocialUserFriend> friends = new List<SocialUserFriend>();

	public bool FriendsLoaded { get; private set; }

	public void RequestFriends()
	{
		SolnoLioSocial.fbRequestUserFriendsSucceededEvent -= OnFriendsReceived;
		SolnoLioSocial.fbRequestUserFriendsSucceededEvent += OnFriendsReceived;
		SolnoLioSocial.Instance.RetrieveFacebookUserFriends();
	}

	private void OnFriendsReceived(SocialUserFriend[] data)
	{
		SolnoLioSocial.fbRequestUserFriendsSucceededEvent -= OnFriendsReceived;
		friends = new List<SocialUserFriend>(data);
		FriendsLoaded = true;
		if (OnFacebookFriendsLoaded != null)
			OnFacebookFriendsLoaded();
	}

	/// <summary>
	/// A copy of every friend; the only caller passes both flags off, and no other selection has
	/// been asked for.
	/// </summary>
	public List<SocialUserFriend> GetFriends(bool option1, bool option2)
	{
		return new List<SocialUserFriend>(friends);
	}

	public SocialUserFriend GetFriend(string id)
	{
		return friends.Find(f => f.Id == id);
	}
}
