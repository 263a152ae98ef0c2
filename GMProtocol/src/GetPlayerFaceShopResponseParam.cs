/*
 * Player-face shop responses carry only the shop; Max counts the keys.
 */
namespace GMProtocol
{
	public enum GetPlayerFaceShopResponseParam : byte
	{
		PlayerFaceShop = 0,
		Max = 1
	}
}
