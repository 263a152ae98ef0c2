/*
 * Bought-record responses carry only the item count; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetStoreItemBoughtRecordResponseParam : byte
	{
		StoreItemCount = 0,
		Max = 1
	}
}
