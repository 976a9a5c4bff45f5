/*
 * ShopItemUpgradeLevelMissionEvaluator compares a member's name, as text, with a mission's
 * Vehicle.
 */
namespace DangerousSports
{
	public enum VehicleType
	{
		Snowball,
		Snowmobile,
		Jetpack
	}
}
