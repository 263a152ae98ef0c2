/*
 * Change-face-type request keys: SerialNum and new face type.
 */
namespace GMProtocol
{
	public enum OnlineChangeFaceTypeRequestParam : byte
	{
		SerialNum = 0,
		NewFaceType = 1,
		Max = 2
	}
}
