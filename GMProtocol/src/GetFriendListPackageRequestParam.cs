/*
 * Friend-list requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetFriendListPackageRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
