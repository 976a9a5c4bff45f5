/*
 * Relays Tapjoy SDK events to the game's static events, dropping the currency name and error text
 * and passing on only balances. Initialize subscribes to the SDK and starts the placements
 * manager, and Start connects. IsReadyToUse turns true only when the connect succeeds. OnDestroy
 * clears that flag and unsubscribes every handler, so a destroyed instance no longer relays SDK
 * events.
 */
using System;
using TapjoyUnity;
using UnityEngine;

/// <summary>
/// The game's wrapper over the Tapjoy SDK: it hands the placements manager its start, connects
/// when it starts, then reads and spends the player's Tapjoy currency, reporting through the
/// static callbacks.
/// </summary>
public class SolnoLioTapJoy : MonoBehaviorSingleton<SolnoLioTapJoy>
{
	public static bool DebugMode;

	/// <summary>
	/// These events are static, so subscribers stay attached across instances until they remove
	/// themselves.
	/// </summary>
	public static event Action callbackOnConnectSuccess;
	public static event Action<int> callbackOnGetCurrencyBalanceResponse;
	public static event Action callbackOnGetCurrencyBalanceResponseFailure;
	public static event Action<int> callbackOnSpendCurrencyResponse;
	public static event Action callbackOnSpendCurrencyResponseFailure;

	/// <summary>Connected to Tapjoy.</summary>
	public static bool IsReadyToUse { get; private set; }

	protected override void Initialize()
	{
		Tapjoy.OnConnectSuccess += OnConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse += OnBalance;
		Tapjoy.OnGetCurrencyBalanceResponseFailure += OnBalanceFailure;
		Tapjoy.OnSpendCurrencyResponse += OnSpend;
		Tapjoy.OnSpendCurrencyResponseFailure += OnSpendFailure;
		TapjoyPlacementsManager.init();
	}

	private void Start()
	{
		Tapjoy.Connect();
	}

	private void OnDestroy()
	{
		IsReadyToUse = false;
		Tapjoy.OnConnectSuccess -= OnConnectSuccess;
		Tapjoy.OnGetCurrencyBalanceResponse -= OnBalance;
		Tapjoy.OnGetCurrencyBalanceResponseFailure -= OnBalanceFailure;
		Tapjoy.OnSpendCurrencyResponse -= OnSpend;
		Tapjoy.OnSpendCurrencyResponseFailure -= OnSpendFailure;
	}

	/// <summary>
	/// The answer arrives later through callbackOnGetCurrencyBalanceResponse, or through the
	/// failure event.
	/// </summary>
	public void GetCurrencyBalance()
	{
		Tapjoy.GetCurrencyBalance();
	}

	/// <summary>
	/// The balance left after spending comes back through callbackOnSpendCurrencyResponse; a
	/// failure passes on no detail.
	/// </summary>
	public void SpendCurrency(int amount)
	{
		Tapjoy.SpendCurrency(amount);
	}

	private void OnConnectSuccess()
	{
		IsReadyToUse = true;
		if (callbackOnConnectSuccess != null)
			callbackOnConnectSuccess();
	}

	private void OnBalance(string currencyName, int balance)
	{
		if (callbackOnGetCurrencyBalanceResponse != null)
			callbackOnGetCurrencyBalanceResponse(balance);
	}

	private void OnBalanceFailure(string error)
	{
		if (callbackOnGetCurrencyBalanceResponseFailure != null)
			callbackOnGetCurrencyBalanceResponseFailure();
	}

	private void OnSpend(string currencyName, int balance)
	{
		if (callbackOnSpendCurrencyResponse != null)
			callbackOnSpendCurrencyResponse(balance);
	}

	private void OnSpendFailure(string error)
	{
		if (callbackOnSpendCurrencyResponseFailure != null)
			callbackOnSpendCurrencyResponseFailure();
	}
}
