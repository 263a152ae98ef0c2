/*
 * Deny-invite responses carry no parameters; Max, implicitly 0, is their count.
 */
namespace GMProtocol
{
	public enum DenyInviteFriendAskingResponseParam : byte
	{
		Max
	}
}
