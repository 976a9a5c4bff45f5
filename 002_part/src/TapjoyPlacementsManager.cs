/*
 * Drives Tapjoy placements from request to reward using static state. init subscribes OnConnected,
 * which registers the TJPlacement handlers. PlacementLoadAndShow or ShowOffers opens a Processing
 * popup and requests content, which HandlePlacementContentReady shows unless Cancel ran. A
 * dismissal then asks SolnoLioTapJoy for the currency balance. A nonzero balance is spent in full
 * and, for the offer wall only, credited to PlayerHardCash with a reward popup. Closing the
 * Processing popup raises callbackOnDeactiveProcessing and callbackOnEarnings. isOfferWall,
 * cancelShow and lastTapjoyMoney are shared by every request, so one flow should finish before
 * another starts.
 */
using System;
using UnityEngine;
using TapjoyUnity;

public class TapjoyPlacementsManager{

	/// <summary>
	/// Catch this callback by '+=' if you want take a information, wen Tapjoy deactivating processing.
	/// </summary>
	public static event Action callbackOnDeactiveProcessing;
	/// <summary>
	/// Catch this callback by '+=' if you want take a inforamation, when Tapjoy em earned some points.
	/// </summary>
	public static event Action<int> callbackOnEarnings;

	static float OriginalFxVolume;
	static float OriginalMusicVolume;
	
	static bool restoreSoundVolume = false;
	
	/// <summary>
	/// The balance spent after the last dismissal. Each new request resets it to 0, and it is
	/// passed to callbackOnEarnings when the popup closes.
	/// </summary>
	static int lastTapjoyMoney = 0;

	static bool IsFirstTime = true;
	
	public static void init(){
		// IsFirstTime becomes false only inside OnConnected. After the first connection, later
		// init calls subscribe nothing.
		if (IsFirstTime == true) {
			SolnoLioTapJoy.callbackOnConnectSuccess += OnConnected;
		}
	}

	public static void Cancel()
	{
		// The flag stops content that becomes ready later from being shown, while the popup closes
		// at once. HandlePlacementContentReady clears the flag when it consumes it.
		cancelShow = true;
		DeactivateProcessing();
	}
	
	static TJPlacement videoRewardPlacement;
	static TJPlacement offerWallPlacement;
	
	/// <summary>
	/// This function add a processing card, if if have a GUI3DManager in scene.
	/// After sccessfull loading the placement, shows video.
	/// </summary>
	/// <param name="placementName">Placement name.</param>
	/// <param name="popupProcessingEnable">If set to <c>false</c> popup processing will disable.</param>
	public static void PlacementLoadAndShow(string placementName, bool popupProcessingEnable = true)
	{
		// Resets the shared state for a new flow. With isOfferWall false, any balance spent after
		// this video is not credited to PlayerHardCash.
		isOfferWall = false;
		cancelShow = false;
		lastTapjoyMoney = 0;
	
		Debug.Log("PlacementLoadAndShow");
		ActivateProcessing(popupProcessingEnable);
		
		// Replaces videoRewardPlacement. The static handlers act on whatever placement they are
		// given, so they serve both this placement and the offer wall.
		videoRewardPlacement = TJPlacement.CreatePlacement(placementName);
		
		videoRewardPlacement.RequestContent();
	}
	
	static bool isOfferWall = false;
	static bool cancelShow = false;
	
	/// <summary>
	/// Show video after showing processing card. Earned money then spend and returned.
	/// </summary>
	public static void ShowOffers()
	{			
		isOfferWall = true;
		cancelShow = false;
		lastTapjoyMoney = 0;
		
		Debug.Log("Show Offers");
		ActivateProcessing();
		
		offerWallPlacement = TJPlacement.CreatePlacement("offer_wall");
			
		offerWallPlacement.RequestContent();
	}
	
	static void ActivateProcessing(bool popupProcessingEnable = true)
	{
		// With popupProcessingEnable false or no GUI3DPopupManager, no popup opens.
		// DeactivateProcessing may then have nothing to close, and so raises no callbacks.
		if(popupProcessingEnable && GUI3DPopupManager.Instance)
			GUI3DPopupManager.Instance.ShowPopup("Processing");
	}
	
	static void DeactivateProcessing()
	{
		//Close Processing popup.
		if(GUI3DPopupManager.Instance && GUI3DPopupManager.Instance.CurrentPopup != null)
		{
			// The listener callbacks fire only through this close. If no popup is current,
			// OnCloseCallback does not run.
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Cancel,
				OnCloseCallback);
		}
	}
	
	static void OnCloseCallback(GUI3DPopupManager.PopupResult res)
	{
		callDeactivateProcessingCallback(lastTapjoyMoney);
	}
	
	static void callDeactivateProcessingCallback(int points)
	{
		//Call callback.
		if(callbackOnDeactiveProcessing != null) callbackOnDeactiveProcessing();
		if(callbackOnEarnings != null) callbackOnEarnings(points);
	}

	private static void OnConnected() {
		// Removes itself first so that a later connect success does not register the TJPlacement
		// handlers again.
		SolnoLioTapJoy.callbackOnConnectSuccess -= OnConnected;

		TJPlacement.OnRequestSuccess += HandlePlacementRequestSuccess;
		TJPlacement.OnRequestFailure += HandlePlacementRequestFailure;
		TJPlacement.OnContentReady += HandlePlacementContentReady;
		TJPlacement.OnContentShow += HandlePlacementContentShow;
		TJPlacement.OnContentDismiss += HandlePlacementContentDismiss;
		
		TJPlacement.OnPurchaseRequest += HandleOnPurchaseRequest;
		TJPlacement.OnRewardRequest += HandleOnRewardRequest;
		
		TJPlacement.OnVideoStart += HandleVideoStart;
		TJPlacement.OnVideoError += HandleVideoError;
		TJPlacement.OnVideoComplete += HandleVideoComplete;

		if (IsFirstTime == true) {
			IsFirstTime = false;
		}
	}
	
	static void OnGetCurrencyBalanceResponse(int points) //Should done after playing video.
	{
		SolnoLioTapJoy.callbackOnGetCurrencyBalanceResponse -= OnGetCurrencyBalanceResponse;
		SolnoLioTapJoy.callbackOnGetCurrencyBalanceResponseFailure -= OnGetCurrencyBalanceResponseFailure;
		
		if(SolnoLioTapJoy.DebugMode) Debug.Log("Current Tapjoy money: " + points);
		
		// Spends the whole reported balance. For example, 50 points leads to SpendCurrency(50) and
		// lastTapjoyMoney of 50.
		SpendCurrency(points);
	}
	
	static void SpendCurrency(int points)
	{
		// A zero balance closes the popup and credits nothing.
		if(points != 0) 
		{
			lastTapjoyMoney = points;
			
			// With no SolnoLioTapJoy instance nothing is spent and the processing popup stays
			// open.
			if (SolnoLioTapJoy.Instance != null) 
			{
				// Added for each spend and removed by whichever of OnSpendSuccess or OnSpendError
				// runs.
				SolnoLioTapJoy.callbackOnSpendCurrencyResponse += OnSpendSuccess;
            	SolnoLioTapJoy.callbackOnSpendCurrencyResponseFailure += OnSpendError;

            	SolnoLioTapJoy.Instance.SpendCurrency(points);
			}
		}
		else
			DeactivateProcessing();
	}
	
	static void OnSpendSuccess(int balance) //This function is callback and called by tapjoy API.
	{
		SolnoLioTapJoy.callbackOnSpendCurrencyResponse -= OnSpendSuccess;
		SolnoLioTapJoy.callbackOnSpendCurrencyResponseFailure -= OnSpendError;
		
		if(SolnoLioTapJoy.DebugMode) Debug.Log("Money after spend: " + balance
			+ " lastTapjoyMoney: " + lastTapjoyMoney);
		
		// Credits the requested amount, lastTapjoyMoney, not the balance returned after spending.
		SaveMoney(lastTapjoyMoney);
	}
	
	static void SaveMoney(int money)
	{
		//Close processing.
		DeactivateProcessing();
	
		// The Processing popup is asked to close before the reward popup opens. Video placements
		// spend the balance but credit nothing. On the offer wall, 50 adds 50 to PlayerHardCash
		// and shows OfferWallReward with 50.
		if(money != 0 && isOfferWall)
		{
			GameDataBase<GameData>.Instance.PlayerHardCash += money;
			
			if(GUI3DPopupManager.Instance)
				GUI3DPopupManager.Instance.ShowPopup("OfferWallReward", OnCloseFullscreenAd, money);
		}
	}
	
	static void OnCloseFullscreenAd(GUI3DPopupManager.PopupResult res)
	{
		
	}
	
	static void OnSpendError() //This function is callback and called by tapjoy API.
	{
		SolnoLioTapJoy.callbackOnSpendCurrencyResponse -= OnSpendSuccess;
		SolnoLioTapJoy.callbackOnSpendCurrencyResponseFailure -= OnSpendError;
		
		if(SolnoLioTapJoy.DebugMode) Debug.Log("OnSpendError function was called");
		
		DeactivateProcessing();
	}
	
	static void OnGetCurrencyBalanceResponseFailure()
	{
		SolnoLioTapJoy.callbackOnGetCurrencyBalanceResponse -= OnGetCurrencyBalanceResponse;
		SolnoLioTapJoy.callbackOnGetCurrencyBalanceResponseFailure -= OnGetCurrencyBalanceResponseFailure;
		
		if(SolnoLioTapJoy.DebugMode) Debug.Log("OnGetCurrencyBalanceResponseFailure function was called");
		
		DeactivateProcessing();
	}
	
	

	private static void HandleConnectSuccess() {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.OnConnectSucces()");
	}
	
	private static void HandleConnectFailure() {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.OnConnectFailure()");
	}
	
	#region TJPlacement Event Handlers 
	
	
	private static void HandlePlacementRequestSuccess(TJPlacement placement) {
		if (placement.IsContentAvailable()) {
			if (SolnoLioTapJoy.DebugMode) 
				Debug.Log("Tapjoy.HandlePlacementRequestSuccess(): Content available for " + placement.GetName());
		} else {
			if (SolnoLioTapJoy.DebugMode) 
				Debug.Log("Tapjoy.HandlePlacementRequestSuccess(): Content NOT available for " + placement.GetName());
		}
	}
	
	private static void HandlePlacementRequestFailure(TJPlacement placement, string error) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandlePlacementRequestFailure(): Content NOT available for " + placement.GetName() + ". Error: " + error);
		
		DeactivateProcessing();
		// Raised directly, in addition to any raise from OnCloseCallback when a popup was closed,
		// and without callbackOnEarnings.
		if(callbackOnDeactiveProcessing != null) callbackOnDeactiveProcessing();
	}
	
	private static void HandlePlacementContentReady(TJPlacement placement) {
		if (placement.IsContentAvailable()) {
			if (SolnoLioTapJoy.DebugMode) 
				Debug.Log("Tapjoy.HandlePlacementContentReady(): Content ready for " + placement.GetName());
			
			// One ready event consumes the cancel: that content is skipped once and the flag
			// resets.
			if(cancelShow == true)
				cancelShow = false;
			else
				placement.ShowContent();
		} else {
			if (SolnoLioTapJoy.DebugMode) 
				Debug.Log("Tapjoy.HandlePlacementContentReady(): Content NOT ready for " + placement.GetName());
		}
	}
	
	private static void HandlePlacementContentShow(TJPlacement placement) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandlePlacementContentShow(): Content show for " + placement.GetName());
	}
	
	private static void HandlePlacementContentDismiss(TJPlacement placement) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandlePlacementContentDismiss(): Content dismissed for " + placement.GetName());
		
		// Any placement's dismissal starts the balance check. Whichever of the two balance
		// callbacks runs removes both handlers.
		SolnoLioTapJoy.callbackOnGetCurrencyBalanceResponse += OnGetCurrencyBalanceResponse;
		SolnoLioTapJoy.callbackOnGetCurrencyBalanceResponseFailure += OnGetCurrencyBalanceResponseFailure;
		
		// Expects SolnoLioTapJoy.Instance to exist here.
		SolnoLioTapJoy.Instance.GetCurrencyBalance();
	}
	
	private static void HandleOnPurchaseRequest(TJPlacement placement, TJActionRequest request, string productId) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandleOnPurchaseRequest(): Placement: " + placement.GetName()
			+ " productId: " + productId);
		
		// Purchase and reward requests are acknowledged with Completed and grant nothing here.
		// Currency comes only from the balance flow.
		request.Completed();
	}
	
	private static void HandleOnRewardRequest(TJPlacement placement, TJActionRequest request, string itemId, int quantity) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandleOnRewardRequest(): Placement: " + placement.GetName()
			+ " itemId: " + itemId + " quantity: " + quantity);
		
		request.Completed();
	}
	
	private static void HandleVideoStart(TJPlacement placement) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandleVideoStart(): Video started for " + placement.GetName());
	}
	
	private static void HandleVideoError(TJPlacement placement, string message) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandleVideoError(): Video error for " + placement.GetName() + ". Message: " + message);
	}
	
	private static void HandleVideoComplete(TJPlacement placement) {
		if (SolnoLioTapJoy.DebugMode) 
			Debug.Log("Tapjoy.HandleVideoComplete(): Video complete for " + placement.GetName());
	}
	
	#endregion
}
