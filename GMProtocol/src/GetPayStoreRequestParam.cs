/*
 * Pay-store requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetPayStoreRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
