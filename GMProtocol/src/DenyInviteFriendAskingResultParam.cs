/*
 * Deny-invite result keys: ErrorCode first, then AskingSN; Max counts them.
 */
namespace GMProtocol
{
	public enum DenyInviteFriendAskingResultParam : byte
	{
		ErrorCode = 0,
		AskingSN = 1,
		Max = 2
	}
}
