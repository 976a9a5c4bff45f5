using UnityEngine;

/// <summary>
/// One page of a pooled slider: its item slots are the slider items among its children.
/// </summary>
public class GUI3DPooledPage<TItem, TPage> : MonoBehaviour where TPage : GUI3DPooledPage<TItem, TPage>
{
	public GUI3DPooledPageSliderItem<TItem, TPage>[] Slots
	{
		get { return GetComponentsInChildren<GUI3DPooledPageSliderItem<TItem, TPage>>(true); }
	}
}
