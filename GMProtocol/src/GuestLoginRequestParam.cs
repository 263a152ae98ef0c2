/*
 * Guest login requests carry only LoginSerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GuestLoginRequestParam : byte
	{
		LoginSerialNum = 0,
		Max = 1
	}
}
