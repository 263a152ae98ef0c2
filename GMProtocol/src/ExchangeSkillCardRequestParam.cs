/*
 * Exchange-skill-card request keys: SerialNum and the card list; Max counts them.
 */
namespace GMProtocol
{
	public enum ExchangeSkillCardRequestParam : byte
	{
		SerialNum = 0,
		BuySkillCardList = 1,
		Max = 2
	}
}
