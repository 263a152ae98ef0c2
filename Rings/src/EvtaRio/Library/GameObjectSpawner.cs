/*
 * Instantiates a prefab, parents it, places it at a local position and, unless told otherwise,
 * resets its local scale to one before returning it.
 */
using UnityEngine;

namespace EvtaRio.Library
{
	public class GameObjectSpawner
	{	
		#region Public Static Function

		public static GameObject Spawn(GameObject pPrefab, Transform pParent, Vector3 pPosition, bool pResetScale = true)
		{
			GameObject instance = GameObject.Instantiate(pPrefab);

			instance.transform.parent = pParent;
			instance.transform.localPosition = pPosition;

			if (pResetScale)
			{
				instance.transform.localScale = Vector3.one;
			}

			return instance;
		}

		#endregion 
	}
}
