/*
 * Today-awards requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetTodayAwardsRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
