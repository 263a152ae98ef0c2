/*
 * Player-face shop requests carry only SerialNum; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetPlayerFaceShopRequestParam : byte
	{
		SerialNum = 0,
		Max = 1
	}
}
