/*
 * Skill-card shop requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetSkillCardShopRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
