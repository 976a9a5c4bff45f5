using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using GUI3D;
using UnityEngine;

/// <summary>
/// The missions, read from Missions/Missions under Resources and given out in their order: each
/// slot holds one active mission. The slots are saved in PlayerPrefs.
/// </summary>
public class MissionsManager : MonoBehaviorSingleton<MissionsManager>
{
	[XmlRoot("missions")]
	public class MissionList
	{
		[XmlElement("mission", typeof(Mission))]
		[XmlElement("shop", typeof(MissionShop))]
		public List<Mission> Missions = new List<Mission>();
	}

	public int SlotsCount = 3;

	private List<Mission> missions;

	protected override void Initialize()
	{
		var data = Resources.Load<TextAsset>("Missions/Missions");
		missions = ((MissionList)new XmlSerializer(typeof(MissionList)).Deserialize(new StringReader(data.text))).Missions;
	}

	public int GetActiveMissionsSlotsCount()
	{
		return SlotsCount;
	}

	/// <summary>Null once every mission has been given out.</summary>
	public Mission GetActiveMission(int slot)
	{
		var index = PlayerPrefs.GetInt("Missions.Slot." + slot, slot);
		return index < missions.Count ? missions[index] : null;
	}
}
