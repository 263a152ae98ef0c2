/*
 * Login result keys: ErrorCode first, then SerialNum; Max counts them.
 */
namespace GMProtocol
{
	public enum LoginClientAccountResultParam : byte
	{
		ErrorCode = 0,
		SerialNum = 1,
		Max = 2
	}
}
