using System.Xml.Serialization;

/// <summary>
/// Something the rider wears or rides, equipped in the slot its Tag names (Character,
/// Snowboard, Hat, Scarf, Jetpack, Snowmobile, AirMount).
/// </summary>
public class GearInfo : ItemInfo
{
	[XmlAttribute("prefab")]
	public string Prefab { get; set; }
	[XmlAttribute("tag")]
	public string Tag { get; set; }
}
