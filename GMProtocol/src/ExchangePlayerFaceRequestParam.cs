/*
 * Exchange-player-face request keys: SerialNum and the face key; Max counts them.
 */
namespace GMProtocol
{
	public enum ExchangePlayerFaceRequestParam : byte
	{
		SerialNum = 0,
		BuyPlayerFaceKey = 1,
		Max = 2
	}
}
