using System.Xml.Serialization;

namespace GUI3D
{
	/// <summary>
	/// A pack of gems bought with real money through the app store.
	/// </summary>
	public class MarketItemInfo : ItemInfo
	{
		[XmlAttribute("product")]
		public string ProductId { get; set; }
		[XmlAttribute("pack_count")]
		public int PackCount { get; set; }
		[XmlAttribute("local_price")]
		public string LocalCurrencyPrice { get; set; }
	}
}
