/*
 * Friend-list responses carry only the friend list; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetFriendListPackageResponseParam : byte
	{
		FriendList = 0,
		Max = 1
	}
}
