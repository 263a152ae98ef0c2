/*
 * Change-email verify request keys: language, SerialNum, code, new email.
 */
namespace GMProtocol
{
	public enum OnlineChangeEmailVerifyRequestParam : byte
	{
		Language = 0,
		SerialNum = 1,
		VerificationCode = 2,
		NewEmail = 3,
		Max = 4
	}
}
