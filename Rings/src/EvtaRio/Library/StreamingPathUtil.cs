namespace EvtaRio.Library
{
	public class StreamingPathUtil
	{
		/// <summary>
		/// A file URL that WWW reads; pFolder begins and ends with a slash, as DataHelper's paths do.
		/// </summary>
		public static string GetStreamingAssetFilePath(string pFolder, string pFileName)
		{
			return "file://" + UnityEngine.Application.streamingAssetsPath + pFolder + pFileName;
		}
	}
}
