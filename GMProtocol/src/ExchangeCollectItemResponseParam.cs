/*
 * Exchange-collect-item response keys: updated collect-item box and coin; Max counts them.
 */
namespace GMProtocol
{
	public enum ExchangeCollectItemResponseParam : byte
	{
		CollectItemBox = 0,
		Coin = 1,
		Max = 2
	}
}
