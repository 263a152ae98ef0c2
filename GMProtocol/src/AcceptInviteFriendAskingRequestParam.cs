/*
 * Byte keys for the two accept-invite request parameters; Max counts them.
 */
namespace GMProtocol
{
	public enum AcceptInviteFriendAskingRequestParam : byte
	{
		SerialNum = 0,
		AcceptInviteSN = 1,
		Max = 2
	}
}
