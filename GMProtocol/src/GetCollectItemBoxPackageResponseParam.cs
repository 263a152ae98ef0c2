/*
 * Collect-item box responses carry only the box; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetCollectItemBoxPackageResponseParam : byte
	{
		CollectItemBox = 0,
		Max = 1
	}
}
