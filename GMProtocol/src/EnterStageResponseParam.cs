/*
 * Enter-stage response keys for action points, recovery seconds and unlimited rings.
 */
namespace GMProtocol
{
	public enum EnterStageResponseParam : byte
	{
		NowActionPoint = 0,
		NowAPRecoverSec = 1,
		UnlimitRingsEnabled = 2,
		Max = 3
	}
}
