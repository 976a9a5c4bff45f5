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
	}
}
