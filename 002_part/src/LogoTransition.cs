/*
 * Makes this slide transition follow MainMenuTransition. It reacts when the other transition's
 * state changes and differs from its own. If this transition is at rest, it records the new state
 * and toggles itself whenever the main menu begins collapsing or expanding.
 */
using UnityEngine;

public class LogoTransition : GUI3DMenuSlideTransition 
{
	
	public GUI3DMenuSlideTransition MainMenuTransition;
	
	private States lastMainMenuState;
	protected override void OnResetTransition ()
	{
		base.OnResetTransition();
		lastMainMenuState = MainMenuTransition.CurrentState;
	}
	
	protected override void OnUpdate ()
	{
		if(lastMainMenuState != MainMenuTransition.CurrentState)
		{
			if(MainMenuTransition.CurrentState != CurrentState)
			{
				if(CurrentState == States.Hide || 
					CurrentState == States.Collapsed ||
					CurrentState == States.Expanded ||
					CurrentState == States.Show)
				{ 
					// The state is recorded only while this transition is at rest. A change seen
					// mid-animation is therefore checked again on later frames.
					lastMainMenuState = MainMenuTransition.CurrentState;
					if(MainMenuTransition.CurrentState == States.Collapsing ||
						MainMenuTransition.CurrentState == States.Expanding)
						ToggleExpanded();
				}
			}
		}
		base.OnUpdate ();
	}
}
