/*
 * Enter-stage request keys: SerialNum, then planet, country, state and stage IDs.
 */
namespace GMProtocol
{
	public enum EnterStageRequestParam : byte
	{
		SerialNum = 0,
		PlanetID = 1,
		CountryID = 2,
		StateID = 3,
		StageID = 4,
		Max = 5
	}
}
