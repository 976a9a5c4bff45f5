using GUI3D;

/// <summary>
/// The shop screen: the tab shown and the item picked out on it.
/// </summary>
public class ShopGUI : MonoBehaviorSingletonGUI3D<ShopGUI>
{
	public enum ShopTab
	{
		None,
		Upgrades,
		Boosts,
		Characters,
		Worlds,
		HardCash
	}

	public ShopTab CurrentTab;
	/// <summary>The item picked out on the tab, -1 for none.</summary>
	public int SelectedItemId = -1;

	public void ShowTab(ShopTab tab, int itemId)
	{
		CurrentTab = tab;
		SelectedItemId = itemId;
	}

	public void ShowTabWithSomethingToBuyInBucks()
	{
		ShowTabWithSomethingToBuy(true);
	}

	public void ShowTabWithSomethingToBuyInSkullies()
	{
		ShowTabWithSomethingToBuy(false);
	}

	/// <summary>
	/// Shows the first tab with an item in that currency that the player can still buy and
	/// afford; with none, the shop stays as it is.
	/// </summary>
	private void ShowTabWithSomethingToBuy(bool inBucks)
	{
		var shop = MonoBehaviorSingletonCreate<Shop>.Instance;
		var data = GameDataBase<GameData>.Instance;
		var cash = inBucks ? data.PlayerHardCash : data.PlayerSoftCash;
		ItemInfo found = null;
		foreach (var item in shop.Items)
			if (item.InBucks == inBucks && !(item is MarketItemInfo) && item.Price <= cash && shop.GetAmount(item.Id) < item.MaxAmount && (found == null || item.Tab < found.Tab))
				found = item;
		if (found != null)
			ShowTab(found.Tab, found.Id);
	}
}
