/*
 * Skill-card box responses carry only the box; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetSkillCardBoxPackageResponseParam : byte
	{
		SkillCardBox = 0,
		Max = 1
	}
}
