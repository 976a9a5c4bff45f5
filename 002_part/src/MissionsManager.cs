using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using GUI3D;
using UnityEngine;

/// <summary>
/// The missions, read from Missions/Missions under Resources and given out in their order: each
/// slot holds one active mission until a run completes it. The slots are saved in PlayerPrefs.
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
	private readonly List<Mission> completed = new List<Mission>();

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

	/// <summary>The active missions that the last run completed.</summary>
	public List<Mission> GetActiveMissionsCompleted()
	{
		return completed;
	}

	/// <summary>
	/// At a run's end, each active mission it did is completed: it earns a star and gives its
	/// slot to the next mission not given out yet.
	/// </summary>
	public void CheckMissions(Avatar avatar)
	{
		completed.Clear();
		for (var slot = 0; slot < SlotsCount; slot++)
		{
			var mission = GetActiveMission(slot);
			if (mission != null && mission.IsDone(avatar))
			{
				completed.Add(mission);
				var next = PlayerPrefs.GetInt("Missions.Next", SlotsCount);
				PlayerPrefs.SetInt("Missions.Slot." + slot, next);
				PlayerPrefs.SetInt("Missions.Next", next + 1);
			}
		}
		LevelUpManager.Instance.AddXP(completed.Count);
	}
}
