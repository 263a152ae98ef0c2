/*
 * Change-name request keys: SerialNum and new name; Max counts them.
 */
namespace GMProtocol
{
	public enum OnlineChangeNameRequestParam : byte
	{
		SerialNum = 0,
		NewName = 1,
		Max = 2
	}
}
