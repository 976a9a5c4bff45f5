using System;
using VideoAds;

/// <summary>
/// Video ads, plain and rewarded; the callback of a shown ad hears whether it was shown.
/// </summary>
public class VideoAdManager : MonoBehaviorSingleton<VideoAdManager>
{
	/// <summary>True while the callback of a shown rewarded video runs: what it grants, the video paid for.</summary>
	public static bool Rewarding { get; private set; }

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
		AdNetwork.Show(true, shown =>
		{
			Rewarding = shown;
			onClose(shown);
			Rewarding = false;
		});
	}
}
