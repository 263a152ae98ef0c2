/*
 * Client-account package responses carry only the account; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetClientAccountPackageResponseParam : byte
	{
		ClientAccount = 0,
		Max = 1
	}
}
