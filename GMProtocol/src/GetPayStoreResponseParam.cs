/*
 * Pay-store responses carry only the store data; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetPayStoreResponseParam : byte
	{
		PayStore = 0,
		Max = 1
	}
}
