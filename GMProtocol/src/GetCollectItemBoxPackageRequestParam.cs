/*
 * Collect-item box requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetCollectItemBoxPackageRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
