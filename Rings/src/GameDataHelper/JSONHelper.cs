/*
 * Reads and writes JSON data files with Json.NET. Callers queue files with Append, each tied to a
 * target type and callback; StartLoading then fetches each queued file through WWWStream,
 * deserializes it, runs its callback and removes it, calling the all-done callback once the queue
 * is empty. Save and LoadFromResources work immediately, outside the queue.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using EvtaRio.Library;
using System;
using System.Reflection;
using Newtonsoft.Json.Serialization;
using Newtonsoft.Json;

namespace GameDataHelper
{
	public class JSONHelper : DataHelper
	{
		#region LoadParameter

		/// <summary>
		/// Remembers, for one queued file, the type to deserialize into and the callback that
		/// receives the result.
		/// </summary>
		private class LoadParameter
		{
			public LoadParameter (string pFileName, System.Type pDataType, System.Action<object> pLoadFinishedCallback)
			{
				FileName = pFileName;
				DataType = pDataType;
				LoadFinishedCallback = pLoadFinishedCallback;
			}

			public string FileName { get; private set; }

			public System.Type DataType { get; private set; }

			public System.Action<object> LoadFinishedCallback { get; private set; }
		}

		#endregion

		#region Override Property

		public override string FileExtension
		{
			get
			{
				return ".json";
			}
		}



		public override string DefaultPath
		{
			get
			{
				return "/Config/JSON/";
			}
		}

		#endregion

		#region Public Function

		public void Save(string pFileName, object pJsonObject)
		{
			string json = JsonConvert.SerializeObject(pJsonObject, Formatting.Indented);

			string json_path = GetStreamingAssetPath(pFileName);

			// WriteAllText creates or overwrites the file, whose name gets .json appended.
			File.WriteAllText(json_path, json);
            UnityEngine.Debug.Log("Output: " + json_path);
		}

        public T LoadFromResources<T>(string pPath)
        {
            UnityEngine.Debug.Log("InputPath: Assets/Resources/" + pPath);
            string json = Resources.Load<TextAsset>(pPath).text;

            T load = JsonConvert.DeserializeObject<T>(json, GetDefaultDeserializeSetting());

            return load;
        }

		public void Append<T>(string pFileName, System.Action<object> pLoadFinishedCallback)
		{
            // Appending the same file name again replaces the earlier entry, so only the latest
            // type and callback are used.
            if (!loadParameters.ContainsKey(pFileName))
            {
                loadParameters.Add(pFileName, null);
            }

			loadParameters[pFileName] = new LoadParameter(pFileName, typeof(T), pLoadFinishedCallback);
		}


		/// <summary>
		/// Every request starts in this loop and finishes later, in any order; each finished file
		/// removes itself, and the all-done callback fires when the last one goes. With an empty
		/// queue nothing starts and the all-done callback is never called.
		/// </summary>
		public void StartLoading(System.Action pAllDoneCallback = null)
		{
			Dictionary<string, LoadParameter>.Enumerator enumerator = loadParameters.GetEnumerator();

			while (enumerator.MoveNext())
			{
				KeyValuePair<string, LoadParameter> pair = enumerator.Current;
				LoadFromWWW(pair.Key, pair.Value.DataType, (string pFileName, object pJsonObject) =>
				{
					loadParameters[pFileName].LoadFinishedCallback(pJsonObject);
					loadParameters.Remove(pFileName);

					if (loadParameters.Count == 0)
					{
						if (pAllDoneCallback != null)
						{
							pAllDoneCallback();
						}
					}
				});
			}

		}

		#endregion

		#region Private

		private Dictionary<string, LoadParameter> loadParameters = new Dictionary<string, LoadParameter>();

        private void LoadFromWWW(string pFileName, System.Type pDataType, System.Action<string, object> pDoneCallback)
        {
            string demoStreamingPath = GetWWWStreamingAssetPath(pFileName);
            WWWStream.Instance.Load(demoStreamingPath, (string pPath, object pResult) =>
            {
                // The text is deserialized into the type recorded by Append, so each callback gets
                // an object of its own type.
                object data = JsonConvert.DeserializeObject(pResult as string, pDataType, GetDefaultDeserializeSetting());
                pDoneCallback(pFileName, data);
            });
        }

		/// <summary>
		/// Unknown JSON members are skipped, type names in the JSON are not used, and non-public
		/// members are mapped as well, so properties with private setters can be written.
		/// </summary>
		private static JsonSerializerSettings GetDefaultDeserializeSetting()
		{
			JsonSerializerSettings setting = new JsonSerializerSettings();

			setting.MissingMemberHandling = MissingMemberHandling.Ignore;
            setting.TypeNameHandling = TypeNameHandling.None;
			DefaultContractResolver contractResolver = new DefaultContractResolver();
			contractResolver.DefaultMembersSearchFlags |= BindingFlags.NonPublic;
			setting.ContractResolver = contractResolver;

			return setting;
		}

		#endregion
	}
}
