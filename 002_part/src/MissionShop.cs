using System.Xml.Serialization;

namespace GUI3D
{
	/// <summary>
	/// A mission done in the shop, on the item it names: buying it, spending cash or maxing out an
	/// upgrade.
	/// </summary>
	public class MissionShop : Mission
	{
		[XmlAttribute("shop_type")]
		public MissionShopType missionType;
		[XmlAttribute("item")]
		public string shopItemId;
		/// <summary>"Upgrade" for an upgrade, else the kind of gear.</summary>
		[XmlAttribute("item_type")]
		public string shopItemType;

		/// <summary>
		/// A buy mission is done once the item is owned, a max-out one once it is owned at its
		/// most; the cash spent is not counted, so a spend-cash mission stays open.
		/// </summary>
		public override bool IsDone(Avatar avatar)
		{
			var shop = MonoBehaviorSingletonCreate<Shop>.Instance;
			var id = int.Parse(shopItemId);
			if (missionType == MissionShopType.MaxOutUpgrade)
				return shop.GetAmount(id) >= shop.GetItem(id).MaxAmount;
			return missionType == MissionShopType.Buy && shop.GetAmount(id) > 0;
		}
	}
}
