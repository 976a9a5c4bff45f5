using System;
using GUI3D;
using UnityEngine;

/// <summary>
/// Brings its object in and out over time: hidden at HideOffset from where it shows, sliding in
/// over IntroTime and out over OutroTime, with an event at the start and end of each. With
/// StartOnEnable the intro starts whenever the object is enabled.
/// </summary>
public class GUI3DTransition : MonoBehaviour
{
	public enum States
	{
		Hide,
		In,
		Show,
		Outro,
		Collapsed,
		Expanded,
		Collapsing,
		Expanding
	}

	public float IntroTime = 0.25f;
	public float OutroTime = 0.25f;
	public bool StartOnEnable = true;
	public Vector3 HideOffset = new Vector3(0f, -1000f, 0f);

	public event Action<GUI3DOnTransitionStartEvent> TransitionStartEvent;
	public event Action<GUI3DOnTransitionEndEvent> TransitionEndEvent;

	protected Vector3 shownPosition;
	protected Vector3 shownScale;
	protected float time;
	private States state;

	public States CurrentState
	{
		get { return state; }
	}

	private void Awake()
	{
		shownPosition = transform.localPosition;
		shownScale = transform.localScale;
		Reset();
	}

	private void OnEnable()
	{
		if (StartOnEnable)
			StartIntroTransition(true);
	}

	private void Update()
	{
		OnUpdate();
	}

	/// <summary>
	/// Back to hidden at once, with no events.
	/// </summary>
	public void Reset()
	{
		state = States.Hide;
		time = 0f;
		Apply(0f);
		OnResetTransition();
	}

	/// <summary>
	/// Without force, an intro already running or done is left alone.
	/// </summary>
	public void StartIntroTransition(bool force = false)
	{
		if (!force && (state == States.In || state == States.Show))
			return;
		Begin(States.In);
	}

	public void StartOutroTransition()
	{
		if (state != States.Hide && state != States.Outro)
			Begin(States.Outro);
	}

	/// <summary>
	/// Plays the intro from the start.
	/// </summary>
	public void StartTransition()
	{
		StartIntroTransition(true);
	}

	protected void Begin(States next)
	{
		state = next;
		time = 0f;
		if (TransitionStartEvent != null)
			TransitionStartEvent(new GUI3DOnTransitionStartEvent(this));
	}

	protected void End(States next)
	{
		state = next;
		if (TransitionEndEvent != null)
			TransitionEndEvent(new GUI3DOnTransitionEndEvent());
	}

	/// <summary>
	/// The fraction of the running step that has passed, advanced by the GUI's time step.
	/// </summary>
	protected float Advance(float duration)
	{
		time += MonoBehaviorSingleton<GUI3DManager>.IsAvailable() ? MonoBehaviorSingleton<GUI3DManager>.Instance.DeltaTime : Time.deltaTime;
		return duration <= 0f ? 1f : Mathf.Min(1f, time / duration);
	}

	protected virtual void OnResetTransition()
	{
	}

	protected virtual void OnUpdate()
	{
		if (state == States.In)
		{
			var done = Advance(IntroTime);
			Apply(done);
			if (done >= 1f)
				End(States.Show);
		}
		else if (state == States.Outro)
		{
			var done = Advance(OutroTime);
			Apply(1f - done);
			if (done >= 1f)
				End(States.Hide);
		}
	}

	/// <summary>
	/// Places the object for how far it is shown, from 0 (hidden) to 1 (shown).
	/// </summary>
	protected virtual void Apply(float shown)
	{
		transform.localPosition = shownPosition + HideOffset * (1f - shown);
	}
}
