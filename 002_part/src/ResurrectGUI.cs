/*
 * Runs the resurrect offer shown after the player dies. A countdown bar drains over Timer seconds,
 * and unless the player pays gems or watches a rewarded video before it runs out, the game ends
 * without resurrection. Clicks and controller buttons feed into the same handlers. The
 * resurrecting and watchingVideo flags stop the countdown while a resurrection or an ad is under
 * way, and failed attempts refill the timer and bar. When gems are short, a popup offers to buy a
 * gem pack and resurrects after a successful purchase.
 */
using System;
using UnityEngine;
using GUI3D;

public class ResurrectGUI : MonoBehaviour
{
    public GUI3DButton GemsButton;
    public GUI3DButton FreeButton;
    public GUI3DButton ClickToContinue;
    public GUI3DText ResurrectCost;
    public GUI3DProgressBar TimeBar;
    
    public float Timer = 3.0f;

    /// <summary>
    /// Clicks are ignored until this many seconds have passed since the countdown started or was
    /// refilled. With Timer 3, the resurrect buttons respond once timer drops below 2.75, and the
    /// skip area below 2.
    /// </summary>
    private const float IGNORE_CLICK_RESURRECT_TIME = 0.25f;
    private const float IGNORE_CLICK_SKIP_TIME      = 1f;

    private float timer;
    private bool resurrecting;
    private bool watchingVideo;
    
    public void OnEnable()
    {
        GemsButton.ClickEvent += OnClickGems;
        FreeButton.ClickEvent += OnClickFree;
        ClickToContinue.ReleaseEvent += OnReleaseClickToContinue;
        ResurrectCost.Text = CharHelper.GetAvatar().inventory.GetResurrectCost().ToString();
        timer = Timer;
        TimeBar.Progress = 100;
        watchingVideo = resurrecting = false;
    }

    public void Update()
    {
        // The countdown also pauses while any popup is open, such as the error, processing or
        // not-enough-gems popups.
        if(!resurrecting && !watchingVideo && GUI3DPopupManager.Instance.CurrentPopup == null) {
            timer -= MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime;

            // On a connected MogaInput controller, A or Select acts like the gems button, and B
            // gives up the resurrection.
            if(MonoBehaviorSingleton<MogaInput>.Instance.IsConnected()) {
                if(MonoBehaviorSingleton<MogaInput>.Instance.GetButtonADown() || MonoBehaviorSingleton<MogaInput>.Instance.GetButtonSelectDown()) {
                    GemsButton.OnClick(Vector3.zero);
                }
                else if(MonoBehaviorSingleton<MogaInput>.Instance.GetButtonBDown()) {
                    MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
                    // Refilling the timer keeps the give-up path from firing again on the next
                    // frame.
                    timer = Timer;
                }
            }

            if(Input.GetKeyDown(KeyCode.Joystick1Button0)) {
                GemsButton.OnClick(Vector3.zero);
            }
            else if(timer <= 0 || Input.GetKeyDown(KeyCode.Joystick1Button1)) {
                MonoBehaviorSingleton<GameLogic>.Instance.EndGameNoResurrect();
                timer = Timer;
            }
            else {
                // The bar shows the remaining time as a percentage. For example, 1.5 of 3 seconds
                // gives 50, and the cast truncates toward zero.
                TimeBar.Progress = (int)(100.0f * (timer / Timer));
            }
        }
    }
    
    public void OnDisable()
    {
        GemsButton.ClickEvent -= OnClickGems;
        FreeButton.ClickEvent -= OnClickFree;
        ClickToContinue.ReleaseEvent -= OnReleaseClickToContinue;
    }
    
	void OnClickFree(GUI3DOnClickEvent evt)
	{
        if(Application.internetReachability == NetworkReachability.NotReachable) {
            GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"), "Error");
            return;
        }

        // The internet check runs first, so an offline error appears even during the grace period.
        // After that, clicks are ignored during the grace time and while a video is already
        // running.
        if(timer < Timer-IGNORE_CLICK_RESURRECT_TIME && !watchingVideo) {
            if(MonoBehaviorSingleton<VideoAdManager>.Instance.IsIncentivizedAdAvailable()) {
                watchingVideo = true;
                GUI3DPopupManager.Instance.ShowPopup("Processing");
                // The Processing popup stays open, which pauses the countdown, until OnVideoClose
                // reports whether the ad was shown.
                MonoBehaviorSingleton<VideoAdManager>.Instance.ShowRewarded(OnVideoClose);
            }
            else {
                // With no ad available, the countdown restarts from full, behind the error popup.
                watchingVideo = false;
                timer = Timer;
                TimeBar.Progress = 100;
                string noAdsMessage = GUI3DLocalization.Instance.GetText("Popups", "NoAdsAvailable", "!BAD_TEXT!");
                GUI3DPopupManager.Instance.ShowPopup("Error", noAdsMessage, "Error");
            }
        }
	}

    /// <summary>
    /// A positive point count resurrects; zero or less restarts the countdown.
    /// </summary>
    void OnCloseInterstitial(int points)
    {
        watchingVideo = false;

        if(points > 0) {
            resurrecting = true;
            MonoBehaviorSingleton<GameLogic>.Instance.Resurrect();
        }
        else {
            resurrecting = false;
            timer = Timer;
            TimeBar.Progress = 100;
        }
    }

    void OnVideoClose(bool shown)
    {
        // Closes the Processing popup opened in OnClickFree before acting on the result.
        if(GUI3DPopupManager.Instance.CurrentPopup != null) {
            GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        }

        watchingVideo = false;
        if(shown) {
            resurrecting = true;
            MonoBehaviorSingleton<GameLogic>.Instance.Resurrect();
        }
        else {
            timer = Timer;
            TimeBar.Progress = 100;
        }
    }

	void OnClickGems(GUI3DOnClickEvent evt)
	{
        // The cost is read from the inventory at click time and compared with the player's hard
        // cash.
        if(timer < Timer-IGNORE_CLICK_RESURRECT_TIME) {
            int cost = CharHelper.GetAvatar().inventory.GetResurrectCost();
            int gems = PlayerAccount.GameData.PlayerHardCash;

            // Equal amounts are enough; for example, 5 gems against a cost of 5 resurrects.
            if(gems >= cost) {
                resurrecting = true;
                MonoBehaviorSingleton<GameLogic>.Instance.Resurrect();
            }
            else {
                timer = Timer;
                TimeBar.Progress = 100;

                string message = string.Empty;
                // Shop item 2000 is looked up here for the message and purchased in
                // OnCloseNotEnoughMoney.
                MarketItemInfo gemsPack = (MarketItemInfo)MonoBehaviorSingletonCreate<Shop>.Instance.GetItem(2000);

                // Offline, the message omits the price, and a Yes answer goes to the hard cash
                // shop instead of starting a purchase.
                if(Application.internetReachability != NetworkReachability.NotReachable) {
                    message = GUI3DLocalization.Instance.GetText("Popups", "BuySomeFor", "!BAD_TEXT!");
                    message = string.Format(message, gemsPack.PackCount, gemsPack.LocalCurrencyPrice);
                }
                else {
                    message = GUI3DLocalization.Instance.GetText("Popups", "BuySomeOnStore", "!BAD_TEXT!");
                    message = string.Format(message, gemsPack.PackCount);
                }

                GUI3DPopupManager.Instance.ShowPopup("NotEnoughForResurrect", message, OnCloseNotEnoughMoney);
            }
        }
	}

    /// <summary>
    /// The shop calls this after Purchase. It closes the Processing popup first, and on failure it
    /// replaces the error text with a localized generic message.
    /// </summary>
    void OnPurchase(Shop.PurchaseResult res, string error)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        if(res == Shop.PurchaseResult.Successful) {
            MonoBehaviorSingleton<GameLogic>.Instance.Resurrect();
        }
        else {
            timer = Timer;
            TimeBar.Progress = 100;

            error = GUI3DLocalization.Instance.GetText("Popups", "CouldntCompleteOperation", "!BAD_TEXT!");
            GUI3DPopupManager.Instance.ShowPopup("Error", error, "Error");
        }
    }

	void OnReleaseClickToContinue(GUI3DOnReleaseEvent evt)
	{
        if(timer < Timer-IGNORE_CLICK_SKIP_TIME) {
            timer = 0;
        }
	}

	void OnCloseNotEnoughMoney(GUI3DPopupManager.PopupResult result)
	{
		if(result == GUI3DPopupManager.PopupResult.Yes)
		{
			// The countdown and bar are refilled before the purchase starts, and the Processing
			// popup holds the timer while it runs.
			if(Application.internetReachability != NetworkReachability.NotReachable) {
                timer = Timer;
                TimeBar.Progress = 100;
                GUI3DPopupManager.Instance.ShowPopup("Processing");
                MonoBehaviorSingletonCreate<Shop>.Instance.Purchase(2000, OnPurchase);
            }
            else {
                MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoHardCashShop");
            }
		}
	}
}
