/*
 * Draws one bullet per slider page and marks the current page with a different skin. The bullets
 * are spaced evenly and centered on this object. RefreshEvent is hooked for this object's whole
 * lifetime, and it rebuilds the bullets when the page count changes. Page changes and shop
 * refreshes are hooked only while the object is enabled, and they only recolor the bullets.
 */
using UnityEngine;

public class LeaderboardPageCounter : MonoBehaviour
{
	private const string SKIN_GROUP = "Objects";
	private const string CURRENT_PAGE_SKIN = "Current_Page";
	private const string OTHER_PAGE_SKIN = "Other_Page";	
	private GUI3DObject[] pages;

	public LeaderboardPageSlider PageSlider;
	public float SpaceBetweenBullets = 50;
	private GUI3DSkinType currentPageSkin;	
	private GUI3DSkinType otherPageSkin;
	/// <summary>
	/// When false, no bullets are created for a single page.
	/// </summary>
	public bool ShowWhenOnePage;
	
	private int lastPagesCount;

	private void Awake()
	{
		currentPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, CURRENT_PAGE_SKIN);
		otherPageSkin = GUI3DGlobalParameters.Instance.GetSkinType(SKIN_GROUP, OTHER_PAGE_SKIN);
		if (PageSlider != null)
		{
			PageSlider.RefreshEvent += OnRefresh;
		}
	}
	
	private void Start()
	{
		Refresh();
	}

	private void OnDestroy()
	{
		if (PageSlider != null)
		{
			PageSlider.RefreshEvent -= OnRefresh;
		}
	}
	
	private void OnEnable()
	{
		Shop shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		if (shop != null)
		{
			shop.AddRefreshEventListener(Refresh);	
		}
		if (PageSlider != null)
		{
			PageSlider.PageChangeEvent += OnPageChange;		
		}
		Refresh();
	}
	
	private void OnDisable()
	{
		Shop shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		if (shop != null)
		{
			shop.RemoveRefreshEventListener(Refresh);	
		}	
		if (PageSlider != null)
		{
			PageSlider.PageChangeEvent -= OnPageChange;		
		}
	}

  	/// <summary>
  	/// Creates bullets lazily the first time they are needed, then gives the current page's bullet
  	/// the current skin and every other bullet the other skin. RefreshMaterial is called only when
  	/// a bullet's skin differs.
  	/// </summary>
  	private void Refresh()
	{
		if (PageSlider != null)
		{
			if (ShowWhenOnePage || PageSlider.PagesCount > 1)
			{
				if (pages == null) CreatePagesCounter();
				if (pages != null)
				{
					for (int i = 0; i < pages.Length; i++)
					{
						// CurrentPage is used directly as an index into the bullets, so it has to
						// stay within the page count they were built for.
						if (i == PageSlider.CurrentPage)
						{
							if (pages[i].Skin != currentPageSkin) pages[i].RefreshMaterial(currentPageSkin);
						}
						else
						{
							if (pages[i].Skin != otherPageSkin) pages[i].RefreshMaterial(otherPageSkin);
						}
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Bullets from an old page count are destroyed and set to null, so the Refresh below builds a
	/// new set of the right size.
	/// </summary>
	private void RefreshItems()
	{
		if (pages != null)
		{
			if (lastPagesCount != PageSlider.PagesCount)
			{
				foreach(GUI3DObject page in pages)
				{
					Destroy(page.gameObject);
				}
				pages = null;
			}
		}
		Refresh();
	}
	
	private void CreatePagesCounter()
	{
		if (PageSlider != null)
		{
			if (pages == null)
			{
				// With zero pages, pages stays null and nothing is drawn.
				if (PageSlider.PagesCount > 0)
				{
					int numPages = PageSlider.PagesCount;
					float startPosition = 0;
		
					lastPagesCount = PageSlider.PagesCount;
					
					pages = new GUI3DObject[numPages];
					
					// Both branches give -(n-1)*space/2, which centers the row. For 4 pages at 50:
					// -75, so bullets at -75, -25, 25, 75. For 3 pages: integer 3/2 = 1, so -50,
					// and bullets at -50, 0, 50.
					if (numPages%2 == 0)
					{
						startPosition = -(((numPages) * SpaceBetweenBullets) - SpaceBetweenBullets) / 2;
					}
					else
					{
						startPosition = -(Mathf.Floor(numPages/2) * SpaceBetweenBullets);
					}
	
					for(int i = 0; i < numPages; i++)
					{
						GUI3DObject page = GUI3DFactory.CreateGUI3DObject(gameObject, SKIN_GROUP, OTHER_PAGE_SKIN);
						Vector3 position = page.transform.localPosition;
						position.x = startPosition + (i * SpaceBetweenBullets);
						page.transform.localPosition = position;
						pages[i] = page;
					}
				}
			}
		}
	}

	private void OnRefresh(GUI3DOnPageSliderRefresh evt)
	{
		RefreshItems();
	}

	private void OnPageChange(GUI3DOnPageChange evt)
	{
		Refresh();
	}

}
