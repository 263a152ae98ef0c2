/*
 * Byte codes that identify events. Several of the *Result events match *ResultParam enums, which
 * carry an ErrorCode at key 0.
 */
namespace GMProtocol
{
	public enum EventCode : byte
	{
		RegisterClientAccountResult = 0,
		LoginClientAccountResult = 1,
		ForgotPasswordResult = 2,
		SendInviteFriendAskingResult = 3,
		AcceptInviteFriendAskingResult = 4,
		DenyInviteFriendAskingResult = 5,
		DeleteFriendResult = 6,
		GiftAPToFriendResult = 7,
		PlayerExpUpdate = 8,
		PlayerExpReachedPeak = 9,
		PlayerAPGrowUp = 10,
		PlayerAPFriendGift = 11,
		PlayerUnlimitRingsDisabled = 12
	}
}
