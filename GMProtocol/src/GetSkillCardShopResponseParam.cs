/*
 * Skill-card shop responses carry only the shop; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetSkillCardShopResponseParam : byte
	{
		SkillCardShop = 0,
		Max = 1
	}
}
