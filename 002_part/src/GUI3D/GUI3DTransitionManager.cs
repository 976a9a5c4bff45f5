using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The GUI's screens as named states, each with its panels, and the named transitions between
/// them, as the editor sets them. A transition plays the old state's panels out (and deactivates
/// them), activates the new state's panels, announces the new state, then waits for their intros.
/// </summary>
public class GUI3DTransitionManager : MonoBehaviour
{
	[Serializable]
	public class State
	{
		public string Name;
		public GameObject[] Panels = new GameObject[0];
	}

	[Serializable]
	public class Transition
	{
		public string Name;
		/// <summary>The state it leaves; empty for any state.</summary>
		public string From;
		public string To;
		/// <summary>A scene loaded through Loader on the way, when set.</summary>
		public string Scene;
		public bool Outro = true;
		public bool Intro = true;
		public bool ChangeState = true;
	}

	private class Request
	{
		public Transition Transition;
		public string Name;
		public Action<bool> OnEnd;
		public List<GameObject> Leaving;
		public List<GameObject> Entering;
	}

	public string StartState;
	public State[] States = new State[0];
	public List<Transition> Transitions = new List<Transition>();

	public event Action<string> OnChangeState;

	private readonly Queue<Request> queued = new Queue<Request>();
	private Request running;

	public string CurrentState { get; private set; }

	public bool ExecutingTransition
	{
		get { return running != null; }
	}

	private void Awake()
	{
		CurrentState = StartState;
		var shown = PanelsOf(StartState);
		foreach (var state in States)
			foreach (var panel in state.Panels)
				panel.SetActive(shown.Contains(panel));
	}

	private void Update()
	{
		Advance();
	}

	/// <summary>
	/// Adds a transition from fromState that loads the scene, entering the state of the same name
	/// when changeState is set; with replace it takes the place of a transition of that name.
	/// </summary>
	public void AddLoadSceneTransition(string fromState, string transitionName, bool outro, string sceneName, bool intro, bool changeState, bool replace)
	{
		if (replace)
			Transitions.RemoveAll(t => t.Name == transitionName && t.From == fromState);
		var transition = new Transition();
		transition.Name = transitionName;
		transition.From = fromState;
		transition.To = sceneName;
		transition.Scene = sceneName;
		transition.Outro = outro;
		transition.Intro = intro;
		transition.ChangeState = changeState;
		Transitions.Add(transition);
	}

	/// <summary>
	/// Runs the named transition from the current state. While another runs, a queued one waits
	/// for it (and those already waiting) to end; any other cuts it short and starts from where it
	/// is. An unknown transition is refused. onEnd hears whether it ran to its end.
	/// </summary>
	public void ExecuteTransition(string transitionName, bool queue = false, Action<bool> onEnd = null)
	{
		var request = new Request();
		request.Name = transitionName;
		request.OnEnd = onEnd;
		if (running != null && queue)
		{
			queued.Enqueue(request);
			return;
		}
		var cut = running;
		running = null;
		if (cut != null && cut.OnEnd != null)
			cut.OnEnd(false);
		Run(request);
	}

	private void Run(Request request)
	{
		request.Transition = Find(request.Name);
		if (request.Transition == null)
		{
			Debug.LogWarning("No transition " + request.Name + " from state " + CurrentState);
			if (request.OnEnd != null)
				request.OnEnd(false);
			return;
		}
		var entering = PanelsOf(request.Transition.To);
		request.Leaving = PanelsOf(CurrentState).FindAll(panel => !entering.Contains(panel));
		running = request;
		if (request.Transition.Outro)
			foreach (var panel in request.Leaving)
			{
				var transition = panel.GetComponent<GUI3DTransition>();
				if (transition != null && transition.isActiveAndEnabled)
					transition.StartOutroTransition();
			}
		Advance();
	}

	private Transition Find(string transitionName)
	{
		Transition any = null;
		foreach (var transition in Transitions)
			if (transition.Name == transitionName)
			{
				if (transition.From == CurrentState)
					return transition;
				if (string.IsNullOrEmpty(transition.From) && any == null)
					any = transition;
			}
		return any;
	}

	private List<GameObject> PanelsOf(string stateName)
	{
		var panels = new List<GameObject>();
		foreach (var state in States)
			if (state.Name == stateName)
				panels.AddRange(state.Panels);
		return panels;
	}

	private static bool Moving(List<GameObject> panels, GUI3DTransition.States step)
	{
		foreach (var panel in panels)
		{
			var transition = panel.GetComponent<GUI3DTransition>();
			if (transition != null && transition.isActiveAndEnabled && transition.CurrentState == step)
				return true;
		}
		return false;
	}

	/// <summary>
	/// Moves the running transition on as far as its panels allow: past the outro once no
	/// leaving panel is still going out, to its end once no entering panel is still coming in.
	/// </summary>
	private void Advance()
	{
		var request = running;
		if (request == null)
			return;
		if (request.Entering == null)
		{
			if (Moving(request.Leaving, GUI3DTransition.States.Outro))
				return;
			foreach (var panel in request.Leaving)
				panel.SetActive(false);
			var transition = request.Transition;
			if (!string.IsNullOrEmpty(transition.Scene))
				Loader.LoadLevel(transition.Scene);
			if (transition.ChangeState)
				CurrentState = transition.To;
			request.Entering = PanelsOf(CurrentState);
			foreach (var panel in request.Entering)
				panel.SetActive(true);
			if (transition.ChangeState && OnChangeState != null)
			{
				OnChangeState(CurrentState);
				if (running != request)
					return;
			}
			foreach (var panel in request.Entering)
			{
				var intro = panel.GetComponent<GUI3DTransition>();
				if (transition.Intro && intro != null && intro.isActiveAndEnabled)
					intro.StartIntroTransition();
			}
		}
		if (Moving(request.Entering, GUI3DTransition.States.In))
			return;
		running = null;
		if (request.OnEnd != null)
			request.OnEnd(true);
		if (running == null && queued.Count > 0)
			Run(queued.Dequeue());
	}
}
