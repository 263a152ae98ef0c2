/*
 * Today-awards response keys: award list and updated client account.
 */
namespace GMProtocol
{
	public enum GetTodayAwardsResponseParam : byte
	{
		AwardList = 0,
		ClientAccount = 1,
		Max = 2
	}
}
