/*
 * Forgot-password verify request keys: language, email, code, new password.
 */
namespace GMProtocol
{
	public enum ForgotPasswordVerifyRequestParam : byte
	{
		Language = 0,
		Email = 1,
		VerificationCode = 2,
		NewPassword = 3,
		Max = 4
	}
}
