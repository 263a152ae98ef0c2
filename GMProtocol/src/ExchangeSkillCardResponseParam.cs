/*
 * Exchange-skill-card response keys: the bought list and card box; Max counts them.
 */
namespace GMProtocol
{
	public enum ExchangeSkillCardResponseParam : byte
	{
		BuySkillCardList = 0,
		SkillCardBox = 1,
		Max = 2
	}
}
