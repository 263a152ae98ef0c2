/*
 * Forgot-password results carry only an ErrorCode; Max counts the keys.
 */
namespace GMProtocol
{
	public enum ForgotPasswordResultParam : byte
	{
		ErrorCode = 0,
		Max = 1
	}
}
