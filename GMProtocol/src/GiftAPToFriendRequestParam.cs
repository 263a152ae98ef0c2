/*
 * Gift-AP request keys: SerialNum and FriendSN; Max counts them.
 */
namespace GMProtocol
{
	public enum GiftAPToFriendRequestParam : byte
	{
		SerialNum = 0,
		FriendSN = 1,
		Max = 2
	}
}
