namespace Rings.Audio
{
	/// <summary>
	/// Clip names under Resources/Audio/Music; AudioController loads a clip by the member's name.
	/// </summary>
	public enum MusicName
	{
		Start,
		RunOpen,
		Lobby,
		MapChoose
	}

	/// <summary>
	/// Clip names under Resources/Audio/Sound.
	/// </summary>
	public enum SoundName
	{
		Button
	}
}
