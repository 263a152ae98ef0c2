/*
 * Change-email response keys: verification existence and its valid seconds.
 */
namespace GMProtocol
{
	public enum OnlineChangeEmailResponseParam : byte
	{
		IsVerificationExist = 0,
		VerificationValidSec = 1,
		Max = 2
	}
}
