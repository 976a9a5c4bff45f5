using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using GUI3D;
using UnityEngine;

/// <summary>
/// The shop: its catalogue (Shop/Catalogue under Resources), how many of each item the player
/// owns and which gear is on, both saved in PlayerPrefs, and purchases: items for skullies or
/// bucks, gem packs through the app store. Free gear is owned from the start, and the first free
/// character and snowboard are on until others are equipped.
/// </summary>
public class Shop : MonoBehaviorSingletonCreate<Shop>
{
	public enum PurchaseResult
	{
		Successful,
		NotEnoughMoney,
		MaxedOut,
		Failed
	}

	[XmlRoot("shop")]
	public class Catalogue
	{
		[XmlElement("item", typeof(ItemInfo))]
		[XmlElement("gear", typeof(GearInfo))]
		[XmlElement("market", typeof(MarketItemInfo))]
		public List<ItemInfo> Items = new List<ItemInfo>();
	}

	private List<ItemInfo> items = new List<ItemInfo>();
	private Action<ItemInfo> equipListeners;
	private Action<ItemInfo, bool> unequipListeners;
	private Action refreshListeners;

	protected override void Initialize()
	{
		var data = Resources.Load<TextAsset>("Shop/Catalogue");
		items = ((Catalogue)new XmlSerializer(typeof(Catalogue)).Deserialize(new StringReader(data.text))).Items;
	}

	public List<ItemInfo> Items
	{
		get { return items; }
	}

	public ItemInfo GetItem(int id)
	{
		return items.Find(item => item.Id == id);
	}

	/// <summary>How many the player owns: the level of an upgrade, the stock of a boost.</summary>
	public int GetAmount(int id)
	{
		var item = GetItem(id);
		return PlayerPrefs.GetInt("Shop.Amount." + id, item is GearInfo && item.Price == 0 ? 1 : 0);
	}

	private GearInfo GetEquipped(string tag)
	{
		var id = PlayerPrefs.GetInt("Shop.Equipped." + tag, -1);
		if (id == 0)
			return null;
		if (id < 0 && (tag == "Character" || tag == "Snowboard"))
			return (GearInfo)items.Find(item => item is GearInfo && ((GearInfo)item).Tag == tag && item.Price == 0);
		return GetItem(id) as GearInfo;
	}

	public ItemInfo GetCurrentCharacter()
	{
		return GetEquipped("Character");
	}

	public ItemInfo GetCurrentSnowboard()
	{
		return GetEquipped("Snowboard");
	}

	public GearInfo GetCurrentHat()
	{
		return GetEquipped("Hat");
	}

	public GearInfo GetCurrentScarf()
	{
		return GetEquipped("Scarf");
	}

	/// <summary>
	/// Puts on owned gear: what its slot held comes off first (its listeners hear that another
	/// item follows), then the equip listeners hear of the new one.
	/// </summary>
	public void Equip(int id)
	{
		var gear = GetItem(id) as GearInfo;
		if (gear == null || GetAmount(id) == 0)
			return;
		var current = GetEquipped(gear.Tag);
		if (current == gear)
			return;
		equipListeners = Live(equipListeners);
		unequipListeners = Live(unequipListeners);
		if (current != null && unequipListeners != null)
			unequipListeners(current, true);
		PlayerPrefs.SetInt("Shop.Equipped." + gear.Tag, id);
		if (equipListeners != null)
			equipListeners(gear);
	}

	/// <summary>Takes off a hat or scarf, leaving its slot empty.</summary>
	public void Unequip(int id)
	{
		var gear = GetItem(id) as GearInfo;
		if (gear == null || GetEquipped(gear.Tag) != gear || gear.Tag == "Character" || gear.Tag == "Snowboard")
			return;
		PlayerPrefs.SetInt("Shop.Equipped." + gear.Tag, 0);
		unequipListeners = Live(unequipListeners);
		if (unequipListeners != null)
			unequipListeners(gear, false);
	}

	/// <summary>
	/// A gem pack is bought through the app store and credits its gems when paid; any other item
	/// costs its price in skullies or bucks and adds one to what the player owns.
	/// </summary>
	public void Purchase(int itemId, Action<PurchaseResult, string> callback)
	{
		var item = GetItem(itemId);
		var market = item as MarketItemInfo;
		if (market != null)
		{
			AppStore.Billing.Purchase(market.ProductId, (paid, error) =>
			{
				if (paid)
					GameDataBase<GameData>.Instance.PlayerHardCash += market.PackCount;
				callback(paid ? PurchaseResult.Successful : PurchaseResult.Failed, error);
			});
			return;
		}
		if (item == null)
		{
			callback(PurchaseResult.Failed, "No item " + itemId);
			return;
		}
		if (GetAmount(itemId) >= item.MaxAmount)
		{
			callback(PurchaseResult.MaxedOut, null);
			return;
		}
		var data = GameDataBase<GameData>.Instance;
		if ((item.InBucks ? data.PlayerHardCash : data.PlayerSoftCash) < item.Price)
		{
			callback(PurchaseResult.NotEnoughMoney, null);
			return;
		}
		if (item.InBucks)
			data.PlayerHardCash -= item.Price;
		else
			data.PlayerSoftCash -= item.Price;
		PlayerPrefs.SetInt("Shop.Amount." + itemId, GetAmount(itemId) + 1);
		callback(PurchaseResult.Successful, null);
	}

	/// <summary>
	/// Tells the refresh listeners that what the player owns may have changed.
	/// </summary>
	public void RefreshItems()
	{
		if (refreshListeners != null)
			refreshListeners();
	}

	/// <summary>
	/// The listeners less those whose object was destroyed: the shop outlives the scenes that
	/// add them, and a scene that was left never removes its own.
	/// </summary>
	private static T Live<T>(T listeners) where T : Delegate
	{
		if (listeners != null)
			foreach (var listener in listeners.GetInvocationList())
			{
				var target = listener.Target as UnityEngine.Object;
				if ((object)target != null && !target)
					listeners = (T)Delegate.Remove(listeners, listener);
			}
		return listeners;
	}

	public void AddEquipEventListener(Action<ItemInfo> listener)
	{
		equipListeners += listener;
	}

	public void AddUnequipEventListener(Action<ItemInfo, bool> listener)
	{
		unequipListeners += listener;
	}

	public void AddRefreshEventListener(Action listener)
	{
		refreshListeners += listener;
	}

	public void RemoveRefreshEventListener(Action listener)
	{
		refreshListeners -= listener;
	}
}
