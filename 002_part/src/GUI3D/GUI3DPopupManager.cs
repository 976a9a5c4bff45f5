/*
 * Shows popups that are children of this object, one at a time, and queues later requests in
 * order. ShowPopup packs its arguments into a Request. Show finds the popup by name, fills in its
 * params, text and title, keeps the callback and activates it. CloseCurrentPopup clears the
 * current popup before any callback runs, then shows the next waiting request.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows the popups under its object, one at a time: a popup asked for while another is open
/// waits its turn. Closing reports the result to the popup's CloseEvent and to the callbacks.
/// </summary>
public class GUI3DPopupManager : MonoBehaviour
{
	public enum PopupResult
	{
		Yes,
		No,
		Ok,
		Cancel
	}

	public delegate void OnCloseCallback(PopupResult result);

	private class Request
	{
		public string Name;
		public string Text;
		public string Title;
		public OnCloseCallback Callback;
		public object[] Params;
	}

	private static GUI3DPopupManager instance;

	private readonly Queue<Request> waiting = new Queue<Request>();
	private OnCloseCallback currentCallback;

	public static GUI3DPopupManager Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<GUI3DPopupManager>();
			return instance;
		}
	}

	public GUI3DPopup CurrentPopup { get; private set; }

	private void Awake()
	{
		instance = this;
	}

	public void ShowPopup(string popupName)
	{
		ShowPopup(popupName, null, null, null, null);
	}

	public void ShowPopup(string popupName, string text)
	{
		ShowPopup(popupName, text, null, null, null);
	}

	public void ShowPopup(string popupName, string text, string title)
	{
		ShowPopup(popupName, text, title, null, null);
	}

	public void ShowPopup(string popupName, string text, OnCloseCallback callback)
	{
		ShowPopup(popupName, text, null, callback, null);
	}

	public void ShowPopup(string popupName, OnCloseCallback callback, params object[] parameters)
	{
		ShowPopup(popupName, null, null, callback, parameters);
	}

	public void ShowPopup(string popupName, string text, string title, OnCloseCallback callback, params object[] parameters)
	{
		var request = new Request();
		request.Name = popupName;
		request.Text = text;
		request.Title = title;
		request.Callback = callback;
		request.Params = parameters;
		if (CurrentPopup != null)
			waiting.Enqueue(request);
		else
			Show(request);
	}

	private void Show(Request request)
	{
		GUI3DPopup popup = null;
		// There is no break, so if several children share the name, the last one found is used.
		// Inactive children are searched too.
		foreach (var candidate in GetComponentsInChildren<GUI3DPopup>(true))
			if (candidate.name == request.Name)
				popup = candidate;
		if (popup == null)
		{
			Debug.LogWarning("No popup named " + request.Name);
			// Nothing becomes current, so CurrentPopup stays null and this request's callback is
			// never called.
			return;
		}
		popup.Params = request.Params;
		// A null text or title leaves whatever the popup already shows.
		if (request.Text != null && popup.TextField != null)
			popup.TextField.Text = request.Text;
		if (request.Title != null && popup.Title != null)
			popup.Title.Text = request.Title;
		currentCallback = request.Callback;
		CurrentPopup = popup;
		popup.gameObject.SetActive(true);
	}

	public void CloseCurrentPopup(PopupResult result)
	{
		CloseCurrentPopup(result, null);
	}

	/// <summary>
	/// Closes the open popup (if any) with the result, tells its callback and then this one, and
	/// shows the next popup waiting.
	/// </summary>
	public void CloseCurrentPopup(PopupResult result, OnCloseCallback callback)
	{
		var popup = CurrentPopup;
		var popupCallback = currentCallback;
		// This is cleared before the callbacks run, so a popup a callback asks for is shown at
		// once rather than queued.
		CurrentPopup = null;
		currentCallback = null;
		if (popup != null)
			popup.Close(result);
		if (popupCallback != null)
			popupCallback(result);
		if (callback != null)
			callback(result);
		// If a callback already opened a popup, the waiting ones stay queued until that popup
		// closes.
		if (CurrentPopup == null && waiting.Count > 0)
			Show(waiting.Dequeue());
	}
}
