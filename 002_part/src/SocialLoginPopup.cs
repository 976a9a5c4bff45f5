/*
 * Drives the social login popup. The LoginSocial localization is loaded on Awake, and the popup's
 * close event is subscribed while the component is enabled. Choosing Yes while online starts a
 * login. On success it shows a Processing popup and requests user data; that request then either
 * closes the popup and stores the player info, or logs out and shows an error. Each step detaches
 * the static event handlers it no longer needs, so handlers do not pile up across repeated
 * attempts.
 */
using System;
using UnityEngine;

public class SocialLoginPopup : MonoBehaviour 
{
    GUI3DPopup popup;

    // Use this for initialization
    void Awake () 
    {
        GUI3DLocalization.Instance.Load("LoginSocial");
    }

    void OnEnable()
    {
        if(popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }
        popup.CloseEvent += OnClose;
    }

    void OnDisable()
    {
        if(popup == null)
        {
            popup = GetComponent<GUI3DPopup>();
        }
        popup.CloseEvent -= OnClose;
    }

    void OnClose(GUI3DPopupManager.PopupResult result)
    {
        if(result == GUI3DPopupManager.PopupResult.Yes) 
        {			
            if (Application.internetReachability != NetworkReachability.NotReachable)
            {
                // Removing before adding keeps one subscription per handler even if Yes is chosen
                // again before a previous login answers; the events are static, so they outlive
                // this popup.
                SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
                SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;
                SolnoLioSocial.fbLoginDidSucceedEvent += OnLoginSuccess;
                SolnoLioSocial.fbLoginDidFailEvent += OnLoginFailed;
                SolnoLioSocial.Instance.LoginFacebook();
            }
            else
            {
                // When offline, only an error popup is shown and no handlers are attached.
                GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"));
            }
        }
    }

    /// <summary>
    /// Maps a bool result onto the same success and failure paths as the login events, passing an
    /// empty error text on failure.
    /// </summary>
    private void OnAuth(bool res)
    {
        if(res)
        {
            OnLoginSuccess();
        }
        else
        {
            OnLoginFailed(string.Empty);
        }
    }

    void OnLoginSuccess()
    {
        Debug.Log("Login Success...");
        // The Processing popup stays up until OnRequestSuccess or OnRequestFailed closes it with
        // result No.
        GUI3DPopupManager.Instance.ShowPopup("Processing");
        SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
        SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;
        SolnoLioSocial.fbRequestUserDataSucceededEvent += OnRequestSuccess;
        SolnoLioSocial.fbRequestFailedEvent += OnRequestFailed;
        SolnoLioSocial.Instance.RetrieveFacebookUserInfo();
    }

    void OnLoginFailed(string error)
    {
		Debug.Log("Login Failed: " + error);
        SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
        SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;
        GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntLoginFacebook", "!BAD_TEXT!"));
    }

    void OnRequestSuccess(SocialUserData userData)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        SolnoLioSocial.fbRequestUserDataSucceededEvent -= OnRequestSuccess;
        SolnoLioSocial.fbRequestFailedEvent -= OnRequestFailed;
        // userData.Gender must not be null. It is stored as true only for "male" in any letter case,
        // and anything else is false.
        SolnoLioPlayerInfoManager.Instance.AddPlayerInfo(userData.Id, SystemInfo.deviceUniqueIdentifier, userData.Name, userData.Username, userData.Gender.ToLower() == "male", userData.Birthday, userData.Email, userData.Location, userData.LocationId);
    }

    private void OnSync(bool res)
    {
		// Refreshes shop items and then loads the main menu level; res is not read.
		MonoBehaviorSingletonCreate<Shop>.Instance.RefreshItems();
		Loader.LoadLevel(Loader.GetMainMenuLevelName());
    }

    void OnRequestFailed(string error)
    {
        GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
        SolnoLioSocial.fbRequestUserDataSucceededEvent -= OnRequestSuccess;
        SolnoLioSocial.fbRequestFailedEvent -= OnRequestFailed;
        // Logs out only if still logged in, so a failed data request does not leave a logged-in
        // session behind the error popup.
        if(SolnoLioSocial.Instance.IsFacebookLoggedIn())
        {
            SolnoLioSocial.Instance.LogoutFacebook();
        }
        GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntRequestUserInfo", "!BAD_TEXT!"));
    }
}
