/*
 * Exchange-player-face response keys: the bought face key and ownership; Max counts them.
 */
namespace GMProtocol
{
	public enum ExchangePlayerFaceResponseParam : byte
	{
		BuyPlayerFaceKey = 0,
		PlayerFaceOwned = 1,
		Max = 2
	}
}
