/*
 * Fetches a text file through Unity's WWW class in a coroutine on a lazily created, persistent
 * singleton object, and passes the path and text to a callback when the request succeeds.
 */
using UnityEngine;
using System.IO;
using UnityEngine.Events;
using System.Collections;

namespace EvtaRio.Library
{
	// WWWStreamingAsset
	public class WWWStream : MonoBehaviour
	{
		#region Inspector

		#endregion

		#region Public Function

		public void Load(string pPath, System.Action<string, object> pDoneCallback)
		{
			StartCoroutine(LoadFromWWW(pPath, pDoneCallback));
		}


		#endregion

        #region Private

        private static WWWStream instance = null;

        #endregion
		#region Private 

		private IEnumerator LoadFromWWW(string pPath, System.Action<string, object> pDoneCallback)
		{
			Debug.Log("Streaming Path: " + pPath);
			WWW www = new WWW(pPath);
			yield return www;
			
			// On error the callback is not called at all; only the error is logged.
			if (string.IsNullOrEmpty(www.error))
			{
				if (pDoneCallback != null)
				{
					pDoneCallback(pPath, www.text);
				}
			}
			else
			{
				Debug.LogError("WWW Call Error:" + www.error);
			}
			// The request is disposed in both outcomes, after its text has been handed on.
			www.Dispose();
		}

		#endregion

        #region Singleton

        public static WWWStream Instance
        {
            get 
            {
                if (instance == null)
                {
                    GameObject wwwStream = new GameObject("WWWStream");
                    instance = wwwStream.AddComponent<WWWStream>();
                    DontDestroyOnLoad(wwwStream);
                }
                return instance;
            }
        }

        #endregion
	}
}
