/*
 * Base for file loaders under the streaming-assets folder: subclasses supply a file extension and
 * a folder, and the base builds local paths and WWW-ready paths from them.
 */
using UnityEngine;
using System.IO;
using EvtaRio.Library;

namespace GameDataHelper
{
	public abstract class DataHelper
	{
		public abstract string FileExtension
		{
			get;
		}

		public abstract string DefaultPath
		{
			get;
		}

		#region Constructor

		public DataHelper()
		{
			// DefaultPath is a virtual call made during construction, so an override must not rely
			// on subclass fields; the leading slash is trimmed because Path.Combine would
			// otherwise return the rooted folder and drop the streaming-assets root.
			DataPath = System.IO.Path.Combine(Application.streamingAssetsPath, DefaultPath.TrimStart('/'));
		}

		#endregion 

		#region Public Function

		public string DataPath
		{
			get
			{
				return dataPath;
			}
			set
			{
				dataPath = value;
			}
		}

		public string GetFilePath(string pFileName)
		{
			string path = Path.Combine(DataPath, pFileName);
			// ChangeExtension replaces any extension the name already has, whereas the other two
			// helpers append one.
			path = Path.ChangeExtension(path, FileExtension);
			return path;
		}

		public string GetStreamingAssetPath(string pFileName)
		{
			return Application.streamingAssetsPath + DefaultPath + GetFileNameWithExtension(pFileName);
		}

		 
		public string GetWWWStreamingAssetPath(string pFileName)
		{
			return EvtaRio.Library.StreamingPathUtil.GetStreamingAssetFilePath(DefaultPath, GetFileNameWithExtension(pFileName));
		}

		#endregion

		#region Private

		private string GetFileNameWithExtension(string pFileName)
		{
			return pFileName + FileExtension;
		}

		private string dataPath;

		#endregion 
	}
}
