using UnityEngine;

/// <summary>
/// A slot of a pooled page, showing whichever item the slider puts in it.
/// </summary>
public class GUI3DPooledPageSliderItem<TItem, TPage> : MonoBehaviour where TPage : GUI3DPooledPage<TItem, TPage>
{
	public TItem Item { get; private set; }

	internal void Show(TItem item)
	{
		Item = item;
		Refresh();
	}

	internal void Activate()
	{
		OnActivePage();
	}

	/// <summary>Shows Item.</summary>
	public virtual void Refresh()
	{
	}

	/// <summary>The page holding this slot has become the one shown.</summary>
	protected virtual void OnActivePage()
	{
	}
}
