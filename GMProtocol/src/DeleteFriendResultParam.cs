/*
 * Delete-friend result keys: ErrorCode first, then FriendSN; Max counts them.
 */
namespace GMProtocol
{
	public enum DeleteFriendResultParam : byte
	{
		ErrorCode = 0,
		FriendSN = 1,
		Max = 2
	}
}
