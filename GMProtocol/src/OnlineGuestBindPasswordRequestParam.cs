/*
 * Guest bind-password request keys: SerialNum, email and password.
 */
namespace GMProtocol
{
	public enum OnlineGuestBindPasswordRequestParam : byte
	{
		SerialNum = 0,
		Email = 1,
		Password = 2,
		Max = 3
	}
}
