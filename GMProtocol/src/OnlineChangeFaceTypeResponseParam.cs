/*
 * Change-face-type responses carry no parameters; Max, implicitly 0, counts them.
 */
namespace GMProtocol
{
	public enum OnlineChangeFaceTypeResponseParam : byte
	{
		Max
	}
}
