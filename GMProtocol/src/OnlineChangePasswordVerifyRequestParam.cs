/*
 * Change-password verify request keys: language, SerialNum, code, new password.
 */
namespace GMProtocol
{
	public enum OnlineChangePasswordVerifyRequestParam : byte
	{
		Language = 0,
		SerialNum = 1,
		VerificationCode = 2,
		NewPassword = 3,
		Max = 4
	}
}
