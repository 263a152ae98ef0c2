/*
 * Byte keys for the three buy-store-item request parameters; Max counts them.
 */
namespace GMProtocol
{
	public enum BuyStoreItemRequestParam : byte
	{
		SerialNum = 0,
		Receipt = 1,
		BuyStoreItemKey = 2,
		Max = 3
	}
}
