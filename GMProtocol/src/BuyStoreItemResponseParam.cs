/*
 * Buy-store-item responses carry only an award list; Max counts the keys.
 */
namespace GMProtocol
{
	public enum BuyStoreItemResponseParam : byte
	{
		AwardList = 0,
		Max = 1
	}
}
