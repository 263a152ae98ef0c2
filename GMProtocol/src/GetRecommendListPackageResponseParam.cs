/*
 * Recommend-list responses carry only the recommend list; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetRecommendListPackageResponseParam : byte
	{
		RecommendList = 0,
		Max = 1
	}
}
