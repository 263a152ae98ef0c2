/*
 * Forgot-password response keys: verification existence and its valid seconds.
 */
namespace GMProtocol
{
	public enum ForgotPasswordResponseParam : byte
	{
		IsVerificationExist = 0,
		VerificationValidSec = 1,
		Max = 2
	}
}
