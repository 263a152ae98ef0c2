/*
 * Failed skill-card exchange reports only the failed card list; Max counts it.
 */
namespace GMProtocol
{
	public enum ExchangeSkillCardFailResponseParam : byte
	{
		FailSkillCardList = 0,
		Max = 1
	}
}
