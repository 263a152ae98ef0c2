namespace GMProtocol.DataType
{
	/// <summary>
	/// The language that verification and support mails are written in.
	/// </summary>
	public enum LanguageType : byte
	{
		English = 0,
		Taiwan = 1
	}
}
