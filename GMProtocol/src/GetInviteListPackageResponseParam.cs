/*
 * Invite-list responses carry only the invite list; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetInviteListPackageResponseParam : byte
	{
		InviteList = 0,
		Max = 1
	}
}
