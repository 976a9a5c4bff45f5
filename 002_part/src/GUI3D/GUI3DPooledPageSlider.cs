using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lays items out in pages of ItemsPerPage and shows one page at a time through a pool of page
/// objects (Pages, each with its item slots), placed PageWidth apart around the current page.
/// Dragging moves the pages; letting go past half a page turns to the next or previous one.
/// </summary>
public class GUI3DPooledPageSlider<TItem, TPage> : MonoBehaviour where TPage : GUI3DPooledPage<TItem, TPage>
{
	public int ItemsPerPage = 5;
	public float PageWidth = 1000f;
	public TPage[] Pages = new TPage[0];

	public event Action<GUI3DOnPageSliderRefresh> RefreshEvent;
	public event Action<GUI3DOnPageChange> PageChangeEvent;

	private readonly List<TItem> items = new List<TItem>();
	private int currentPage;
	private bool dragging;
	private float dragOffset;
	private bool changed;

	public int PagesCount
	{
		get { return (items.Count + ItemsPerPage - 1) / ItemsPerPage; }
	}

	/// <summary>
	/// Kept between the first and the last page; a change shows the page and is reported.
	/// </summary>
	public int CurrentPage
	{
		get { return currentPage; }
		set
		{
			var page = Math.Max(0, Math.Min(value, PagesCount - 1));
			if (page == currentPage)
				return;
			currentPage = page;
			Layout();
			if (PageChangeEvent != null)
				PageChangeEvent(new GUI3DOnPageChange());
		}
	}

	public void AddItem(TItem item)
	{
		items.Add(item);
		changed = true;
	}

	public void Clear()
	{
		items.Clear();
		currentPage = 0;
		changed = true;
	}

	/// <summary>The page holding the item, or -1.</summary>
	public int GetItemPageNumber(TItem item)
	{
		var index = items.IndexOf(item);
		return index < 0 ? -1 : index / ItemsPerPage;
	}

	public bool IsFirstPage()
	{
		return currentPage == 0;
	}

	public bool IsLastPage()
	{
		return currentPage >= PagesCount - 1;
	}

	public bool IsDragging()
	{
		return dragging;
	}

	public void Drag(float deltaX)
	{
		dragging = true;
		dragOffset += deltaX;
		Place();
	}

	public void EndDrag()
	{
		dragging = false;
		var turn = dragOffset < -PageWidth / 2f ? 1 : dragOffset > PageWidth / 2f ? -1 : 0;
		dragOffset = 0f;
		if (turn != 0 && currentPage + turn >= 0 && currentPage + turn < PagesCount)
			CurrentPage = currentPage + turn;
		else
			Place();
	}

	/// <summary>
	/// Puts the items into the pooled pages again and reports it. Without force the pages are
	/// filled again only when items were added or cleared since.
	/// </summary>
	public void Refresh(bool force = false)
	{
		OnPreRefresh();
		currentPage = Math.Max(0, Math.Min(currentPage, PagesCount - 1));
		if (force || changed)
			Layout();
		if (RefreshEvent != null)
			RefreshEvent(new GUI3DOnPageSliderRefresh());
		OnRefresh();
	}

	public virtual void OnRefresh()
	{
	}

	public virtual void OnPreRefresh()
	{
	}

	/// <summary>
	/// Fills the pool with the pages around the current one, each in its own pool slot, and
	/// tells the current page's items that their page is shown.
	/// </summary>
	private void Layout()
	{
		changed = false;
		if (Pages.Length == 0)
			return;
		for (var page = First(); page < First() + Pages.Length; page++)
		{
			var pooled = Pooled(page);
			var visible = page >= 0 && page < PagesCount;
			pooled.gameObject.SetActive(visible);
			if (!visible)
				continue;
			var slots = pooled.Slots;
			for (var i = 0; i < slots.Length; i++)
			{
				var index = page * ItemsPerPage + i;
				slots[i].gameObject.SetActive(i < ItemsPerPage && index < items.Count);
				if (slots[i].gameObject.activeSelf)
					slots[i].Show(items[index]);
			}
		}
		Place();
		if (PagesCount > 0)
			foreach (var slot in Pooled(currentPage).Slots)
				if (slot.gameObject.activeInHierarchy)
					slot.Activate();
	}

	/// <summary>The first page the pool holds: the pool is centred on the current page.</summary>
	private int First()
	{
		return currentPage - (Pages.Length - 1) / 2;
	}

	private TPage Pooled(int page)
	{
		return Pages[((page % Pages.Length) + Pages.Length) % Pages.Length];
	}

	private void Place()
	{
		for (var page = Math.Max(0, First()); page < First() + Pages.Length && page < PagesCount; page++)
		{
			var pooled = Pooled(page).transform;
			var position = pooled.localPosition;
			position.x = (page - currentPage) * PageWidth + dragOffset;
			pooled.localPosition = position;
		}
	}
}
