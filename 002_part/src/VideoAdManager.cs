using System;
using VideoAds;

/// <summary>
/// Video ads, plain and rewarded; the callback of a shown ad hears whether it was shown.
/// </summary>
public class VideoAdManager : MonoBehaviorSingleton<VideoAdManager>
{
	public bool IsVideoAdAvailable()
	{
		return AdNetwork.IsReady(false);
	}

	public bool IsIncentivizedAdAvailable()
	{
		return AdNetwork.IsReady(true);
	}

	public void Show(Action<bool> onClose)
	{
		AdNetwork.Show(false, onClose);
	}

	public void ShowRewarded(Action<bool> onClose)
	{
		AdNetwork.Show(true, onClose);
	}
}
