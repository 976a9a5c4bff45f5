using UnityEngine;

/// <summary>
/// A menu that, once shown, can also collapse aside by CollapseOffset and expand back, each over
/// SlideTime.
/// </summary>
public class GUI3DMenuSlideTransition : GUI3DTransition
{
	public Vector3 CollapseOffset = new Vector3(-300f, 0f, 0f);
	public float SlideTime = 0.25f;

	/// <summary>
	/// A shown or expanded menu collapses; a collapsed one expands. A moving menu is left alone.
	/// </summary>
	public void ToggleExpanded()
	{
		if (CurrentState == States.Show || CurrentState == States.Expanded)
			Begin(States.Collapsing);
		else if (CurrentState == States.Collapsed)
			Begin(States.Expanding);
	}

	protected override void OnUpdate()
	{
		if (CurrentState == States.Collapsing || CurrentState == States.Expanding)
		{
			var done = Advance(SlideTime);
			var collapsed = CurrentState == States.Collapsing ? done : 1f - done;
			transform.localPosition = shownPosition + CollapseOffset * collapsed;
			if (done >= 1f)
				End(CurrentState == States.Collapsing ? States.Collapsed : States.Expanded);
			return;
		}
		base.OnUpdate();
	}
}
