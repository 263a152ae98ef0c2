/*
 * Online change-email request keys: language and SerialNum; Max counts them.
 */
namespace GMProtocol
{
	public enum OnlineChangeEmailRequestParam : byte
	{
		Language = 0,
		SerialNum = 1,
		Max = 2
	}
}
