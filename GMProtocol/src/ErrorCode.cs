/*
 * Byte result codes for the protocol: 0 means success, and each other value names a failure. The
 * failures are grouped by the operation that reports them, from data-format and server-connection
 * faults through login, password, shop, friend and stage errors. The *ResultParam enums put such a
 * code at key 0. Values run without gaps from 0 to 89, so every code fits in one byte and Max
 * equals the number of real codes.
 */
namespace GMProtocol
{
	public enum ErrorCode : byte
	{
		/// <summary>
		/// Only this value signals success, so a failure check can test for anything other than 0.
		/// </summary>
		NoError = 0,
		InternalDataFormatError = 1,
		ParameterEmailFormatError = 2,
		ParameterPasswordFormatError = 3,
		ParameterFaceTypeInvalid = 4,
		InvalidOperationCode = 5,
		InvalidRequestParam = 6,
		InvalidResponseParam = 7,
		InvalidConnectionPeerOperation = 8,
		SCServerConnectionFailed = 9,
		SCServerAccessingFailed = 10,
		BCServerConnectionFailed = 11,
		DBServerConnectionFailed = 12,
		DBServerAccessingFailed = 13,
		DBServerDataNotFound = 14,
		RegisterAccountExist = 15,
		LoginAccountConnecting = 16,
		LoginAccountNotLogout = 17,
		LogoutAccountDisconnected = 18,
		GuestLoginNotGuestAccount = 19,
		GuestLoginAccountFailed = 20,
		PasswordLoginNotPasswordAccount = 21,
		PasswordLoginAccountFailed = 22,
		PasswordLoginPasswordFailed = 23,
		FacebookLoginNotFacebookAccount = 24,
		FacebookLoginAccountFailed = 25,
		FacebookLoginCertificateFailed = 26,
		ForgotPasswordEmailNotExist = 27,
		ForgotPasswordVerifyOutOfDate = 28,
		ForgotPasswordVerifyError = 29,
		OnlineChangeDataPlayerNotExist = 30,
		OnlineChangeDataNotValid = 31,
		OnlineChangeDataIllegalAccountType = 32,
		OnlineChangeEmailExisting = 33,
		OnlineChangeEmailVerifyOutOfDate = 34,
		OnlineChangeEmailVerifyError = 35,
		OnlineChangePasswordVerifyOutOfDate = 36,
		OnlineChangePasswordVerifyError = 37,
		SendGameSupportMailInvalidEmail = 38,
		SendGameSupportMailSubjectNotExist = 39,
		SendGameSupportMailDescriptionNotExist = 40,
		GetClientAccountPackageOffLine = 41,
		GetTodayAwardsOffLine = 42,
		GetTodayAwardsAlreadyGot = 43,
		GetSkillCardBoxPackageOffLine = 44,
		UseSkillCardOffLine = 45,
		UseSkillCardNotFound = 46,
		UseSkillCardIsEmpty = 47,
		GetCollectItemBoxPackageOffLine = 48,
		ExchangeCollectItemOffLine = 49,
		ExchangeCollectItemXchgKeyFail = 50,
		ExchangeCollectItemNotEnough = 51,
		OnlineOpGameShopPlayerOffline = 52,
		ExchangePlayerFaceKeyNotExist = 53,
		ExchangePlayerFaceCoinNotEnough = 54,
		ExchangePlayerFaceFailed = 55,
		ExchangeSkillCardKeyNotExist = 56,
		ExchangeSkillCardKeyOverLimit = 57,
		ExchangeSkillCardCoinNotEnough = 58,
		ExchangeSkillCardFailed = 59,
		OnlineOpPayStorePlayerOffline = 60,
		BuyStoreItemNotExist = 61,
		BuyStoreItemFailed = 62,
		GetStoreItemBoughtRecordStoreItemNotExist = 63,
		OnlineOpFriendListPlayerOffline = 64,
		SendInviteFriendCanNotInviteSelf = 65,
		SendInviteFriendReachedFriendLimit = 66,
		SendInviteFriendAlreadyBeInvited = 67,
		SendInviteFriendRepeatInviting = 68,
		SendInviteFriendNotExist = 69,
		SendInviteFriendAlreadyFriend = 70,
		AcceptInviteFriendAskingNoInfo = 71,
		AcceptInviteFriendAskingInviteInfoError = 72,
		AcceptInviteFriendAskingAlreadyFriend = 73,
		AcceptInviteFriendAskingReachedFriendLimit = 74,
		AcceptInviteFriendAskingFriendInfoError = 75,
		AcceptInviteFriendAskingNotExist = 76,
		DenyInviteFriendAskingNoInfo = 77,
		DenyInviteFriendAskingInviteInfoError = 78,
		DenyInviteFriendAskingFriendInfoError = 79,
		DenyInviteFriendAskingNotExist = 80,
		DeleteFriendNoInfo = 81,
		DeleteFriendNotExist = 82,
		DeleteFriendInfoNotExist = 83,
		GiftAPToFriendNoInfo = 84,
		GiftAPToFriendOffline = 85,
		GiftAPToFriendInfoNotExist = 86,
		GiftAPToFriendReachLimitTimes = 87,
		OnlineOpStagePlayerOffline = 88,
		EnterStageAPNotEnough = 89,
		/// <summary>
		/// Max is one past the last real code (89), so it works as a count or as an exclusive upper
		/// bound for range checks. New codes go before it, and Max must be raised to match.
		/// </summary>
		Max = 90
	}
}
