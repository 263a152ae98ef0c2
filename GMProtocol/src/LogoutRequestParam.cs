/*
 * Logout requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum LogoutRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
