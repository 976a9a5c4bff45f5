/*
 * Turns the leaderboard slider one page forward or back when the button is released. Every frame
 * it hides and disables the button while the slider is dragging, or when there is no page in its
 * direction, and shows it otherwise. The "|| force" checks write a value only when it would
 * change, unless a forced refresh rewrites all of them.
 */
using UnityEngine;
	
public class LeaderboardPageButton : MonoBehaviour 
{
	public enum TurnPage
	{
		Next,
		Prev
	};
	
	public TurnPage Turn;
	public LeaderboardPageSlider PageSlider;
	
	private GUI3DButton button;
	
	private void OnEnable()
	{
		// The component is looked up lazily, because OnEnable can run before any other setup.
		if (button == null) button = GetComponent<GUI3DButton>();
		button.ReleaseEvent += OnRelease;
		Refresh(true);
	}
	
	private void OnDisable()
	{
		if (button == null) button = GetComponent<GUI3DButton>();
		button.ReleaseEvent -= OnRelease;
	}

	private void OnRelease(GUI3DOnReleaseEvent evt)
	{
		if (PageSlider != null)
		{
			// Dropping queued picture URLs before the page turns stops downloads for the page
			// being left. Items on the new page queue their own through OnActivePage.
			PageSlider.ClearQueue();
			if (Turn== TurnPage.Next)
			{
				PageSlider.CurrentPage++;
			}
			else
			{
				PageSlider.CurrentPage--;	
			}
		}
	}
	
	private void Update()
	{
		Refresh();
	}

	public void Refresh()
	{
		Refresh(false);
	}
	
	/// <summary>
	/// A forced refresh, as on enable, rewrites CheckEvents and the renderer state even when they
	/// already match.
	/// </summary>
	public void Refresh(bool force)
	{
		if (button != null && button.GetComponent<Renderer>() != null && PageSlider != null)
		{
			// Both buttons hide while the user drags, whatever page is shown.
			if (PageSlider.IsDragging())
			{
				if (button.CheckEvents || force) button.CheckEvents = false;
				if (button.GetComponent<Renderer>().enabled || force) button.GetComponent<Renderer>().enabled = false;
			}
			else
			{
				if (Turn == TurnPage.Next)
				{
					if (PageSlider.IsLastPage())
					{
						if (button.CheckEvents || force) button.CheckEvents = false;
						if (button.GetComponent<Renderer>().enabled || force) button.GetComponent<Renderer>().enabled = false;
					}
					else
					{
						if (!button.CheckEvents || force) button.CheckEvents = true;
						if (!button.GetComponent<Renderer>().enabled || force) button.GetComponent<Renderer>().enabled = true;
					}	
				}
				else
				{
					if (PageSlider.IsFirstPage())
					{
						if (button.CheckEvents || force) button.CheckEvents = false;
						if (button.GetComponent<Renderer>().enabled || force) button.GetComponent<Renderer>().enabled = false;
					}
					else
					{
						if (!button.CheckEvents || force) button.CheckEvents = true;
						if (!button.GetComponent<Renderer>().enabled || force) button.GetComponent<Renderer>().enabled = true;
					}		
				}
			}
		}
	}
}
