/*
 * Guest login responses carry no parameters; Max, implicitly 0, is their count.
 */
namespace GMProtocol
{
	public enum GuestLoginResponseParam : byte
	{
		Max
	}
}
