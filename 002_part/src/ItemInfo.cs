using System.Xml.Serialization;

/// <summary>
/// An item of the shop's catalogue, as the catalogue's attributes give it.
/// </summary>
public class ItemInfo
{
	[XmlAttribute("id")]
	public int Id { get; set; }
	[XmlAttribute("name")]
	public string Name { get; set; }
	/// <summary>The shop tab that sells it.</summary>
	[XmlAttribute("tab")]
	public ShopGUI.ShopTab Tab { get; set; }
	/// <summary>Its price, in skullies (soft cash) unless InBucks.</summary>
	[XmlAttribute("price")]
	public int Price { get; set; }
	/// <summary>Priced in bucks (hard cash).</summary>
	[XmlAttribute("bucks")]
	public bool InBucks { get; set; }
	/// <summary>How many of it can be owned: upgrade levels, boosts in stock; 1 for gear.</summary>
	[XmlAttribute("max")]
	public int MaxAmount { get; set; }
	[XmlAttribute("picture_group")]
	public string PictureGroup { get; set; }
	[XmlAttribute("picture_name")]
	public string PictureName { get; set; }
	[XmlAttribute("hd_picture_group")]
	public string HdPictureGroup { get; set; }
	[XmlAttribute("hd_picture_name")]
	public string HdPictureName { get; set; }
}
