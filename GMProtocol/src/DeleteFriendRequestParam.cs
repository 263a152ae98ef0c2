/*
 * Delete-friend request keys: SerialNum and FriendSN; Max counts them.
 */
namespace GMProtocol
{
	public enum DeleteFriendRequestParam : byte
	{
		SerialNum = 0,
		FriendSN = 1,
		Max = 2
	}
}
