/*
 * Change-email verify responses carry no parameters; Max, implicitly 0, counts them.
 */
namespace GMProtocol
{
	public enum OnlineChangeEmailVerifyResponseParam : byte
	{
		Max
	}
}
