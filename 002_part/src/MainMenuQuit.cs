/*
 * Opens a quit confirmation when Escape is pressed, or when a connected MOGA controller's B button
 * goes down. This happens only on the main menu with no popup open, and answering Yes quits the
 * application.
 */
using UnityEngine;

public class MainMenuQuit : MonoBehaviour
{
	private bool buttonEscape;
	private void Update()
	{
	  	buttonEscape =  Input.GetKeyDown( KeyCode.Escape );
		buttonEscape = buttonEscape ||
			( MonoBehaviorSingleton<MogaInput>.Instance.IsConnected() && MonoBehaviorSingleton<MogaInput>.Instance.GetButtonBDown() );
		// Because of the popup check, repeated presses cannot stack confirmations, and other
		// popups are never covered.
		if(MonoBehaviorSingleton<GUI3DManager>.Instance.TransitionManager.CurrentState == Loader.GetMainMenuLevelName() && 
			buttonEscape && GUI3DPopupManager.Instance.CurrentPopup == null)
		{
			GUI3DPopupManager.Instance.ShowPopup("Confirm", "Are you sure you want to close the game?", OnClose);
		}
	}
	
	public void OnClose(GUI3DPopupManager.PopupResult res)
	{
		if(res == GUI3DPopupManager.PopupResult.Yes)
			Application.Quit();
	}
}
