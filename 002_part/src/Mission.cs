using System.Xml.Serialization;
using DangerousSports;

/// <summary>
/// A mission, as the mission data gives it: its kind, the count to reach, its name ("#" stands
/// for the count) and, for a tagged mission, its tag's description.
/// </summary>
public class Mission
{
	[XmlAttribute("type")]
	public MissionType Type { get; set; }
	[XmlAttribute("count")]
	public int Count { get; set; }
	[XmlAttribute("name")]
	public string Name { get; set; }
	[XmlAttribute("tag")]
	public string Tag { get; set; }
	/// <summary>The vehicle the mission is ridden on, if any.</summary>
	[XmlAttribute("vehicle")]
	public string Vehicle { get; set; }

	public string GetName()
	{
		return Name;
	}

	public string ReplaceWildcardsInName(string name)
	{
		return name.Replace("#", Count.ToString());
	}

	public bool HasTag()
	{
		return !string.IsNullOrEmpty(Tag);
	}

	public string GetTagDescription()
	{
		return Tag;
	}

	/// <summary>
	/// Whether the run did what the mission asks; a run records its distance and its skullies.
	/// </summary>
	public virtual bool IsDone(Avatar avatar)
	{
		switch (Type)
		{
			case MissionType.ReachDistance:
				return avatar.score.Score >= Count;
			case MissionType.CollectSkullies:
				return avatar.flags.collectedCoins >= Count;
		}
		return false;
	}
}
