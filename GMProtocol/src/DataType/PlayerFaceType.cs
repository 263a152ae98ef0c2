namespace GMProtocol.DataType
{
	/// <summary>
	/// Player faces. ClientAccountType.FaceType holds the value, FaceTypeOwned the names as keys.
	/// </summary>
	public enum PlayerFaceType : ushort
	{
		Default = 0,
		Little_orangeTangerine = 1,
		Mr_Pineapple = 2,
		Mr_Poop = 3,
		Poozy_Bearizy = 4
	}
}
