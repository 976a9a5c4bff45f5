// Stand-in for the Tapjoy SDK's placements (videos, offer wall). A placement has content only
// when the host says so; requesting raises the request and content-ready events, or the failure
// event when not connected; showing raises show, then dismiss.
using System.Collections.Generic;

namespace TapjoyUnity
{
	public class TJPlacement
	{
		public delegate void OnRequestSuccessHandler(TJPlacement placement);
		public delegate void OnRequestFailureHandler(TJPlacement placement, string error);
		public delegate void OnContentReadyHandler(TJPlacement placement);
		public delegate void OnContentShowHandler(TJPlacement placement);
		public delegate void OnContentDismissHandler(TJPlacement placement);
		public delegate void OnPurchaseRequestHandler(TJPlacement placement, TJActionRequest request, string productId);
		public delegate void OnRewardRequestHandler(TJPlacement placement, TJActionRequest request, string itemId, int quantity);
		public delegate void OnVideoStartHandler(TJPlacement placement);
		public delegate void OnVideoErrorHandler(TJPlacement placement, string message);
		public delegate void OnVideoCompleteHandler(TJPlacement placement);

		public static event OnRequestSuccessHandler OnRequestSuccess;
		public static event OnRequestFailureHandler OnRequestFailure;
		public static event OnContentReadyHandler OnContentReady;
		public static event OnContentShowHandler OnContentShow;
		public static event OnContentDismissHandler OnContentDismiss;
		/// <summary>
		/// Nothing here raises the purchase, reward or video events, which the SDK raises during
		/// shown content.
		/// </summary>
		public static event OnPurchaseRequestHandler OnPurchaseRequest;
		public static event OnRewardRequestHandler OnRewardRequest;
		public static event OnVideoStartHandler OnVideoStart;
		public static event OnVideoErrorHandler OnVideoError;
		public static event OnVideoCompleteHandler OnVideoComplete;

		private static readonly HashSet<string> withContent = new HashSet<string>();

		private readonly string name;
		private bool contentAvailable;

		private TJPlacement(string name)
		{
			this.name = name;
		}

		/// <summary>For the host: whether the named placement has content to show.</summary>
		public static void SetContentAvailable(string placementName, bool available)
		{
			if (available)
				withContent.Add(placementName);
			else
				withContent.Remove(placementName);
		}

		internal static void ClearContent()
		{
			withContent.Clear();
		}

		public static TJPlacement CreatePlacement(string placementName)
		{
			return new TJPlacement(placementName);
		}

		public string GetName()
		{
			return name;
		}

		public bool IsContentAvailable()
		{
			return contentAvailable;
		}

		/// <summary>
		/// Events fire within this call here; the SDK raises them later, when its request
		/// completes.
		/// </summary>
		public void RequestContent()
		{
			if (!Tapjoy.IsConnected)
			{
				if (OnRequestFailure != null)
					OnRequestFailure(this, "Not connected");
				return;
			}
			contentAvailable = withContent.Contains(name);
			if (OnRequestSuccess != null)
				OnRequestSuccess(this);
			if (contentAvailable && OnContentReady != null)
				OnContentReady(this);
		}

		/// <summary>
		/// Dismiss follows show at once here; the SDK raises it when the player closes the content.
		/// </summary>
		public void ShowContent()
		{
			if (!contentAvailable)
				return;
			contentAvailable = false;
			if (OnContentShow != null)
				OnContentShow(this);
			if (OnContentDismiss != null)
				OnContentDismiss(this);
		}
	}
}
