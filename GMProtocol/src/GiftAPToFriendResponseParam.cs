/*
 * Gift-AP responses carry no parameters; Max, implicitly 0, is their count.
 */
namespace GMProtocol
{
	public enum GiftAPToFriendResponseParam : byte
	{
		Max
	}
}
