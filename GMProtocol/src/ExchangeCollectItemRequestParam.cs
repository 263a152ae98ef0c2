/*
 * Exchange-collect-item request keys: SerialNum and the exchange key; Max counts them.
 */
namespace GMProtocol
{
	public enum ExchangeCollectItemRequestParam : byte
	{
		SerialNum = 0,
		ExchangeKey = 1,
		Max = 2
	}
}
