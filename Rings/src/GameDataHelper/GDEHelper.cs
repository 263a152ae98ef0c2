/*
 * Loads a game data text file from the Config folder through WWWStream, hands its text to
 * GDEDataManager.InitFromText, then calls an optional completion callback.
 */
using GameDataEditor;
using EvtaRio.Library;
using System;
using UnityEngine;

namespace GameDataHelper
{
	public class GDEHelper : DataHelper
	{
		public override string FileExtension
		{
			get
			{
				return ".txt";
			}
		}

		public override string DefaultPath
		{
			get
			{
				return "/Config/";
			}
		}

		public void StartLoading(string pFileName, System.Action pDoneCallback = null)
		{
			string demoStreamingPath = GetWWWStreamingAssetPath(pFileName);
			WWWStream.Instance.Load(demoStreamingPath, (string pPath, object pResult) =>
			{
				// Runs only after a successful download, since WWWStream calls back only then.
				GDEDataManager.InitFromText(pResult as string);

				if (pDoneCallback != null)
				{
					pDoneCallback();
				}
			});
		}
	}
}
