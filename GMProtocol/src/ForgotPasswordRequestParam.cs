/*
 * Forgot-password request keys: language and email; Max counts them.
 */
namespace GMProtocol
{
	public enum ForgotPasswordRequestParam : byte
	{
		Language = 0,
		Email = 1,
		Max = 2
	}
}
