/*
 * Skill-card box requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetSkillCardBoxPackageRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
