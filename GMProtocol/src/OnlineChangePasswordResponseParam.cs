/*
 * Change-password response keys: verification existence and its valid seconds.
 */
namespace GMProtocol
{
	public enum OnlineChangePasswordResponseParam : byte
	{
		IsVerificationExist = 0,
		VerificationValidSec = 1,
		Max = 2
	}
}
