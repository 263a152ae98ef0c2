/*
 * Change-name responses carry no parameters; Max, implicitly 0, counts them.
 */
namespace GMProtocol
{
	public enum OnlineChangeNameResponseParam : byte
	{
		Max
	}
}
