using System;
using UnityEngine;

/// <summary>
/// Builds scene objects as the editor would: components are added to an inactive object and
/// their fields set before it wakes.
/// </summary>
internal static class Scene
{
	public static T Add<T>(string name, Action<T> setup = null, GameObject parent = null) where T : Component
	{
		var go = new GameObject(name);
		go.SetActive(false);
		if (parent != null)
			go.transform.parent = parent.transform;
		var component = go.AddComponent<T>();
		if (setup != null)
			setup(component);
		go.SetActive(true);
		return component;
	}

	/// <summary>
	/// The GUI's root: a GUI3DManager with its transition manager (in startState, with the given
	/// states and transitions) and a popup manager. Panels with no parent become its children.
	/// </summary>
	public static GUI3DTransitionManager Gui(string startState, GUI3DTransitionManager.State[] states, params GUI3DTransitionManager.Transition[] transitions)
	{
		var go = new GameObject("GUI");
		go.SetActive(false);
		go.AddComponent<GUI3DManager>();
		var manager = go.AddComponent<GUI3DTransitionManager>();
		manager.StartState = startState;
		manager.States = states;
		foreach (var state in states)
			foreach (var panel in state.Panels)
				if (panel.transform.parent == null)
					panel.transform.parent = go.transform;
		manager.Transitions.AddRange(transitions);
		go.AddComponent<GUI3DPopupManager>();
		go.SetActive(true);
		return manager;
	}

	public static GUI3DTransitionManager.State State(string name, params GameObject[] panels)
	{
		var state = new GUI3DTransitionManager.State();
		state.Name = name;
		state.Panels = panels;
		return state;
	}

	public static GUI3DTransitionManager.Transition Transition(string name, string from, string to)
	{
		var transition = new GUI3DTransitionManager.Transition();
		transition.Name = name;
		transition.From = from;
		transition.To = to;
		return transition;
	}

	/// <summary>An inactive popup under the popup manager, with a title and a text field.</summary>
	public static GUI3DPopup Popup(string name)
	{
		var popup = Add<GUI3DPopup>(name, p =>
		{
			p.Title = Add<GUI3DText>("Title", null, p.gameObject);
			p.TextField = Add<GUI3DText>("Text", null, p.gameObject);
		}, GUI3DPopupManager.Instance.gameObject);
		popup.gameObject.SetActive(false);
		return popup;
	}
}
