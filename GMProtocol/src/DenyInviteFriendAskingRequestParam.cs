/*
 * Byte keys for the two deny-invite request parameters; Max counts them.
 */
namespace GMProtocol
{
	public enum DenyInviteFriendAskingRequestParam : byte
	{
		SerialNum = 0,
		DenyInviteSN = 1,
		Max = 2
	}
}
