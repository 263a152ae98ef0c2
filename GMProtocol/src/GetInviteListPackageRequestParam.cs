/*
 * Invite-list requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetInviteListPackageRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
