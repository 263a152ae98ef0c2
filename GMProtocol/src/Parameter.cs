namespace GMProtocol
{
	/// <summary>
	/// Parameter keys of the store and stage operations, one per name. They stay below 254, clear of
	/// OperaionResponseParam's ReturnCode and DebugMsg.
	/// </summary>
	public enum Parameter : byte
	{
		SerialNum = 0,
		Receipt = 1,
		StoreItemKey = 2,
		SStoreItemsJson = 3,
		AwardsJson = 4,
		BoughtCount = 5,
		PlanetID = 6,
		CountryID = 7,
		StateID = 8,
		StageID = 9,
		Status = 10,
		ActionPoint = 11,
		StagePlayTime = 12,
		ExpTotal = 13,
		CollectItemJson = 14,
		StageLastSec = 15
	}
}
