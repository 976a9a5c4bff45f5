// Stand-in for the platform app store's in-app billing. No payment can be taken here, so a
// purchase answers unpaid, unless a test has approved that product's next purchase.
using System;
using System.Collections.Generic;

namespace AppStore
{
	public static class Billing
	{
		private static readonly List<string> approved = new List<string>();

		/// <summary>For tests only: the next purchase of the product is paid.</summary>
		public static void ApproveNextPurchase(string productId)
		{
			approved.Add(productId);
		}

		/// <summary>Answers whether the product was paid for, with the store's error when not.</summary>
		public static void Purchase(string productId, Action<bool, string> onDone)
		{
			if (approved.Remove(productId))
				onDone(true, null);
			else
				onDone(false, "The payment was not completed.");
		}
	}
}
