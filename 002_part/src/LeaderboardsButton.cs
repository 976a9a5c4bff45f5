/*
 * Handles the release of a leaderboards button. With no network it cancels the button's actions
 * and shows a localized error popup. If a social login is needed and the social API is available,
 * it shows a processing popup, cancels the button's actions and starts the login. On success it
 * requests friends and runs the button's transition itself. Otherwise it requests friends at once.
 * The static event handlers are attached only while a login attempt is in progress.
 */
using UnityEngine;

public class LeaderboardsButton : MonoBehaviour
{
	/// <summary>
	/// Number of seconds after which Update closes the current popup, but only while the popup flag
	/// is set.
	/// </summary>
	private static float TIMEOUT = 10f;
	
	public enum Tab
	{
		Leaderboards,
		Achievements
	}

	public Tab OpenType = Tab.Leaderboards;
	private GUI3DButton button;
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
			
		// A newly created delegate still removes the one added in OnEnable, because C# delegate
		// equality compares the target and the method.
		button.ReleaseEvent -= new GUI3DInteractiveObject.OnReleaseEvent(OnRelease);
		
	}
	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			// The button's own action is held back here. A successful login later runs the
			// button's transition from OnLoginSuccess instead.
			button.CancelActions = true;
			GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "NoInternet", "!BAD_TEXT!"));
		}
		else if((!checkFacebook || !SolnoLioSocial.Instance.IsFacebookLoggedIn()) && SolnoLioSocial.Instance.IsSocialApiAvailable())
		{
			// This branch runs when checkFacebook is false or the user is not logged in, and the
			// social API is available. For example, with checkFacebook true and a user already
			// logged in, control falls through to RequestFriends.
			GUI3DPopupManager.Instance.ShowPopup("Processing");
			button.CancelActions = true;
			SolnoLioSocial.fbLoginDidSucceedEvent += OnLoginSuccess;
			SolnoLioSocial.fbLoginDidFailEvent += OnLoginFailed;
			SolnoLioSocial.Instance.LoginFacebook();
		}
		else
		{
			MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.RequestFriends();
		}
	}
	
	private void OnLoginSuccess()
	{
		// Both handlers are removed on either outcome, so neither stays attached after this
		// attempt.
		SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
		SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;
		MonoBehaviorSingletonCreate<SocialFriendsManager>.Instance.RequestFriends();
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		// Runs the transition that the button itself was stopped from running in OnRelease.
		MonoBehaviorSingleton<GUI3DManager>.Instance.ExecuteTransition(button.ExcuteTransition, false);
	}
	
	private void OnLoginFailed(string error)
	{
		SolnoLioSocial.fbLoginDidSucceedEvent -= OnLoginSuccess;
		SolnoLioSocial.fbLoginDidFailEvent -= OnLoginFailed;
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);
		GUI3DPopupManager.Instance.ShowPopup("Error", GUI3DLocalization.Instance.GetText("Popups", "ErrorOccurred", "!BAD_TEXT!"));
	}

	public void OnAuth(bool success)
	{
		// Clears the stored preference on any successful auth, whether or not a board is then
		// opened.
		if(success)
			PlayerPrefsWrapper.DeleteKey("DisablePridavexAtStartup");
		
		if(success && tryAuth)
		{
			OpenBoard();
		}
		// The flags are cleared and the popup is closed on every call, success or not.
		tryAuth = false;
		GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);	
		popup = false;
	}
	private void OpenBoard()
	{
		if(OpenType == Tab.Leaderboards)
			Social.ShowLeaderboardUI();
		else if(OpenType == Tab.Achievements)
			Social.ShowAchievementsUI();
	}
	private float timeCounter = 0f;
	private bool popup = false;
	private bool tryAuth = false;
	public bool checkFacebook = true;
	public void Update()
	{
		// Accumulates scaled frame time across frames. The popup is closed once this passes
		// TIMEOUT while popup is true.
		timeCounter += Time.deltaTime;
		if(timeCounter > TIMEOUT && popup)
		{
			GUI3DPopupManager.Instance.CloseCurrentPopup(GUI3DPopupManager.PopupResult.Yes);	
			popup = false;
		}
	}
}
