/*
 * Drives a social login button through two chained asynchronous steps: the login, then the request
 * for user info. Awake loads the "LoginSocial" localization table that supplies the error texts.
 * Each step attaches the handlers for the next stage and detaches its own. A processing popup
 * covers only the user-info request. Success closes that popup and runs the "GoMainMenu"
 * transition, and each failure shows a localized error popup.
 */
using UnityEngine;

public class LoginSocialButton : MonoBehaviour 
{
	private GUI3DButton button;
	private void Awake()
	{
		GUI3DLocalization.Instance.Load("LoginSocial");
	}
	private void OnEnable()
	{
		if(button == null)
			button = GetComponent<GUI3DButton>();

		button.ReleaseEvent += new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
	}
	private void OnDisable()
	{
		if(button == null)
			button = GetComponent<GUI3DButton>();
		button.ReleaseEvent -= new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
		
	}
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		// Removing the handlers before adding them keeps at most one subscription of each, even if
		// the button is pressed again while a login is pending. In C#, -= on a handler that is not
		// attached does nothing.
		SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
		SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;

		SolnoLioSocial.fbLoginDidSucceedEvent += OnLoginSuccess;
		SolnoLioSocial.fbLoginDidFailEvent += OnLoginFailed;
		SolnoLioSocial.Instance.LoginFacebook();
	}
	
	private void OnLogin(bool res)
	{
		if(res)
			OnLoginSuccess();
		else
			OnLoginFailed(string.Empty);
	}
	
	private void OnLoginSuccess()
	{
		Debug.Log("Login Success...");
		// This popup is closed by OnRequestSuccess or OnRequestFailed, both with PopupResult.No.
		GUI3DPopupManager.Instance.ShowPopup("Processing");
		SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
		SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;
		// Swaps the subscriptions from the login events to the user-data request events before the
		// request starts.
		SolnoLioSocial.fbRequestUserDataSucceededEvent += OnRequestSuccess;
		SolnoLioSocial.fbRequestFailedEvent += OnRequestFailed;
		SolnoLioSocial.Instance.RetrieveFacebookUserInfo();
	}
	
	private void OnLoginFailed(string error)
	{
		Debug.Log("Login Failed: "+error);
		SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
		SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;
		// No popup is closed here, because the processing popup is opened only after a successful
		// login.
		GUI3DPopupManager.Instance.ShowPopup("Error",
			GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntLoginFacebook", "!BAD_TEXT!"));
	}
	
	
	private void OnRequestSuccess(SocialUserData userData)
	{
		Debug.Log("OnRequestSuccess...");
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		SolnoLioSocial.fbRequestUserDataSucceededEvent -= OnRequestSuccess;
		SolnoLioSocial.fbRequestFailedEvent -= OnRequestFailed;
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition("GoMainMenu", false);
	}
	private void OnSync(bool res)
	{
		MonoBehaviorSingletonCreate<Shop>.Instance.RefreshItems();
		Loader.LoadLevel(Loader.GetMainMenuLevelName());
	}
	private void OnReadData(bool res, string data)
	{
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
	}
	
	private void OnRequestFailed(string error)
	{
		// Closes the processing popup first, so the error popup is not shown beneath or alongside
		// it.
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.No);
		SolnoLioSocial.fbRequestUserDataSucceededEvent -= OnRequestSuccess;
		SolnoLioSocial.fbRequestFailedEvent -= OnRequestFailed;
		GUI3DPopupManager.Instance.ShowPopup("Error", 
			GUI3DLocalization.Instance.GetText("LoginSocial", "CouldntRequestUserInfo", "!BAD_TEXT!"));
	}
}
