/*
 * Forgot-password verify responses carry no parameters; Max, implicitly 0, counts them.
 */
namespace GMProtocol
{
	public enum ForgotPasswordVerifyResponseParam : byte
	{
		Max
	}
}
