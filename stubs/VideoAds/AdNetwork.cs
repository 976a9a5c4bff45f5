// Stand-in for the video ad network's plug-in: an ad is ready only when the host says so, and
// showing it uses it up; the close callback tells whether an ad was shown.
using System;

namespace VideoAds
{
	public static class AdNetwork
	{
		/// <summary>Set by the host: a plain video ad is ready.</summary>
		public static bool VideoReady;
		/// <summary>Set by the host: a rewarded video ad is ready.</summary>
		public static bool RewardedReady;

		public static bool IsReady(bool rewarded)
		{
			return rewarded ? RewardedReady : VideoReady;
		}

		public static void Show(bool rewarded, Action<bool> onClose)
		{
			var shown = IsReady(rewarded);
			if (rewarded)
				RewardedReady = false;
			else
				VideoReady = false;
			onClose(shown);
		}
	}
}
