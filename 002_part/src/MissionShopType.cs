/*
 * Kinds of shop mission; each shop_type attribute must spell a member's name exactly.
 */
namespace GUI3D
{
	public enum MissionShopType
	{
		Buy,
		SpendCash,
		MaxOutUpgrade
	}
}
