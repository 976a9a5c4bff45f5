namespace DangerousSports
{
	/// <summary>What a mission asks for in a run.</summary>
	public enum MissionType
	{
		ReachDistance,
		CollectSkullies,
		CollectSkulliesCombo,
		CollectSkulliesOnAir,
		CollectSkulliesTreasureCave,
		GetLuckyBreak,
		TravelDistanceWarp,
		NearMiss,
		TrapTriggered,
		UseShield
	}
}
