/*
 * Tests the Tapjoy placement flow: the processing popup, the static deactivation and earnings
 * callbacks, and the crediting of offer-wall earnings as hard cash. Each test builds a GUI with no
 * states and two popups, then connects SolnoLioTapJoy through Connect. Callback calls are recorded
 * in a log and compared in order.
 */
using System;
using System.Collections.Generic;
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class TapjoyPlacementsTests : IDisposable
{
	private readonly List<string> log = new List<string>();
	private readonly GUI3DPopup processing;
	private readonly GUI3DPopup reward;

	public TapjoyPlacementsTests()
	{
		Host.Reset();
		Tapjoy.Reset();
		Scene.Gui("MainMenu", new GUI3DTransitionManager.State[0]);
		processing = Scene.Popup("Processing");
		reward = Scene.Popup("OfferWallReward");
		// These events are static, so Dispose removes the handlers; otherwise a later test's log
		// would also get this instance's entries.
		TapjoyPlacementsManager.callbackOnDeactiveProcessing += OnDeactivated;
		TapjoyPlacementsManager.callbackOnEarnings += OnEarnings;
	}

	public void Dispose()
	{
		if (SolnoLioTapJoy.IsAvailable())
			UnityEngine.Object.Destroy(SolnoLioTapJoy.Instance.gameObject);
		TapjoyPlacementsManager.callbackOnDeactiveProcessing -= OnDeactivated;
		TapjoyPlacementsManager.callbackOnEarnings -= OnEarnings;
	}

	private void OnDeactivated()
	{
		// Logs whether any popup is still open when the deactivation callback fires.
		log.Add("closed " + (GUI3DPopupManager.Instance.CurrentPopup == null));
	}

	private void OnEarnings(int points)
	{
		log.Add("earned " + points);
	}

	private void Connect()
	{
		Scene.Add<SolnoLioTapJoy>("Tapjoy");
		// The component is added awake, and a frame lets it finish connecting.
		Host.Frame(0.1f);
	}

	[Fact]
	public void AVideoShowsWhileProcessingAndClosesThePopupAfterwardsWithoutCredit()
	{
		Connect();
		Assert.True(SolnoLioTapJoy.IsReadyToUse);
		TJPlacement.SetContentAvailable("app_launch_2", true);
		Tapjoy.Credit(10);

		TapjoyPlacementsManager.PlacementLoadAndShow("app_launch_2", true);

		// The earned 10 is reported after the popup closes, but hard cash stays 0, so this
		// placement credits nothing.
		Assert.Equal(new[] { "closed True", "earned 10" }, log);
		Assert.False(processing.gameObject.activeSelf);
		Assert.Equal(0, GameDataBase<GameData>.Instance.PlayerHardCash);
	}

	[Fact]
	public void TheOfferWallSpendsTheEarnedBalanceAndCreditsItAsBucks()
	{
		Connect();
		TJPlacement.SetContentAvailable("offer_wall", true);
		Tapjoy.Credit(25);

		TapjoyPlacementsManager.ShowOffers();

		// The offer wall spends the whole earned balance of 25, adds it to hard cash and opens the
		// reward popup with 25 as its parameter.
		Assert.Equal(25, GameDataBase<GameData>.Instance.PlayerHardCash);
		Assert.Same(reward, GUI3DPopupManager.Instance.CurrentPopup);
		Assert.Equal(new object[] { 25 }, reward.Params);
		SolnoLioTapJoy.callbackOnGetCurrencyBalanceResponse += points => log.Add("balance " + points);
		SolnoLioTapJoy.Instance.GetCurrencyBalance();
		// After the spend, the Tapjoy balance reads 0.
		Assert.Equal("balance 0", log[log.Count - 1]);
	}

	[Fact]
	public void AFailedRequestOrACancelClosesTheProcessingPopupAndCallsBack()
	{
		Host.InternetReachability = NetworkReachability.NotReachable;
		Connect();
		TapjoyPlacementsManager.PlacementLoadAndShow("app_launch_2", true);
		// Without a network the connection fails, and the placement call still closes the
		// processing popup and reports 0 earned.
		Assert.Equal(new[] { "closed True", "earned 0", "closed True" }, log);

		log.Clear();
		Host.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Tapjoy.Connect();
		TapjoyPlacementsManager.PlacementLoadAndShow("app_launch_2", true);
		// Once connected, the processing popup stays open while the placement is pending, until
		// Cancel closes it and reports 0.
		Assert.True(processing.gameObject.activeSelf);
		TapjoyPlacementsManager.Cancel();
		Assert.Equal(new[] { "closed True", "earned 0" }, log);
	}
}
