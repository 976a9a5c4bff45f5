// Stand-in for the Tapjoy SDK's connection and virtual currency. Connecting succeeds while the
// device is online; the currency balance is state that the host credits (Credit) and that
// spending lowers.
using System;
using UnityEngine;

namespace TapjoyUnity
{
	public static class Tapjoy
	{
		private const string CurrencyName = "Gems";
		private static int balance;

		public static event Action OnConnectSuccess;
		public static event Action OnConnectFailure;
		public static event Action<string, int> OnGetCurrencyBalanceResponse;
		public static event Action<string> OnGetCurrencyBalanceResponseFailure;
		public static event Action<string, int> OnSpendCurrencyResponse;
		public static event Action<string> OnSpendCurrencyResponseFailure;

		public static bool IsConnected { get; private set; }

		/// <summary>For the host: the player earned this much (a watched video, a completed offer).</summary>
		public static void Credit(int amount)
		{
			balance += amount;
		}

		public static void Connect()
		{
			IsConnected = Application.internetReachability != NetworkReachability.NotReachable;
			var handler = IsConnected ? OnConnectSuccess : OnConnectFailure;
			if (handler != null)
				handler();
		}

		public static void GetCurrencyBalance()
		{
			if (!IsConnected)
			{
				if (OnGetCurrencyBalanceResponseFailure != null)
					OnGetCurrencyBalanceResponseFailure("Not connected");
			}
			else if (OnGetCurrencyBalanceResponse != null)
				OnGetCurrencyBalanceResponse(CurrencyName, balance);
		}

		/// <summary>Fails, leaving the balance, when not connected or the balance is too small.</summary>
		public static void SpendCurrency(int amount)
		{
			if (!IsConnected || amount > balance)
			{
				if (OnSpendCurrencyResponseFailure != null)
					OnSpendCurrencyResponseFailure(IsConnected ? "Balance too low" : "Not connected");
				return;
			}
			balance -= amount;
			if (OnSpendCurrencyResponse != null)
				OnSpendCurrencyResponse(CurrencyName, balance);
		}

		/// <summary>For the host: a fresh install, not connected and with nothing earned.</summary>
		public static void Reset()
		{
			balance = 0;
			IsConnected = false;
			TJPlacement.ClearContent();
		}
	}
}
