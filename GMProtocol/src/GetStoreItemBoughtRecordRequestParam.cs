/*
 * Bought-record request keys: SerialNum and store item key; Max counts them.
 */
namespace GMProtocol
{
	public enum GetStoreItemBoughtRecordRequestParam : byte
	{
		SerialNum = 0,
		StoreItemKey = 1,
		Max = 2
	}
}
