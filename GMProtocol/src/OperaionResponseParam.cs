/*
 * Shared response keys at 254 and 255, far above the low per-operation keys.
 */
namespace GMProtocol
{
	public enum OperaionResponseParam : byte
	{
		ReturnCode = 254,
		DebugMsg = 255
	}
}
