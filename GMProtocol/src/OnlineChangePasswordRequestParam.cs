/*
 * Online change-password request keys: language and SerialNum; Max counts them.
 */
namespace GMProtocol
{
	public enum OnlineChangePasswordRequestParam : byte
	{
		Language = 0,
		SerialNum = 1,
		Max = 2
	}
}
