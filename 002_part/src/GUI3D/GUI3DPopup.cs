using UnityEngine;

/// <summary>
/// A popup window, found by its object's name. GUI3DPopupManager fills in its texts and params
/// before activating it, so its scripts read them in OnEnable.
/// </summary>
public class GUI3DPopup : MonoBehaviour
{
	public GUI3DText Title;
	public GUI3DText TextField;
	public GUI3DObject Icon;
	public object[] Params;

	public event GUI3DPopupManager.OnCloseCallback CloseEvent;

	/// <summary>
	/// Reports the result to CloseEvent, then hides the popup.
	/// </summary>
	internal void Close(GUI3DPopupManager.PopupResult result)
	{
		if (CloseEvent != null)
			CloseEvent(result);
		gameObject.SetActive(false);
	}
}
