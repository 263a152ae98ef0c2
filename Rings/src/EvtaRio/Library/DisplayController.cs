/*
 * Switches groups of scene objects on and off by integer key. Awake builds a key-to-array map from
 * the inspector's Handlers, and the public calls look keys up in that map. SetActive ignores an
 * unknown key, and null array slots are skipped when objects are switched.
 */
using UnityEngine;
using System.Collections.Generic;

namespace EvtaRio.Library
{
	public class DisplayController : MonoBehaviour
	{
		#region Inspector

		[SerializeField] 
		private DisplayHandler[] Handlers;

		#endregion

		#region Public Function

		public void SetActive(int pKey, bool pValue)
		{
			if (handlerDictionary.ContainsKey(pKey))
			{
				SetActive(handlerDictionary[pKey], pValue);
			}
		}

		public void DeactivateAll()
		{
			foreach (GameObject[] displayObjects in handlerDictionary.Values)
			{
				SetActive(displayObjects, false);
			}
		}

		/// <summary>
		/// Turns off each object of the old key's group that is not also in the new key's group,
		/// and never turns anything on; old {A, B} and new {B, C} disable only A and leave B as it
		/// was. An unknown new key disables the whole old group.
		/// </summary>
		public void DeactivateMismatch(int pOldKey, int pNewKey)
		{
			GameObject[] oldDisplayObjects = GetDisplayObjects(pOldKey);
			GameObject[] newDisplayObjects = GetDisplayObjects(pNewKey);

			if (oldDisplayObjects != null)
			{
				for (int i = 0; i < oldDisplayObjects.Length; i++)
				{
					GameObject displayObject = oldDisplayObjects[i];

					// Null slots left empty in the inspector are skipped, as SetActive does.
					if (displayObject == null || IsMatch(displayObject, newDisplayObjects))
					{
						continue;
					}
					displayObject.SetActive(false);
				}
			}

		}

		#endregion 

		#region Private

		private Dictionary<int, GameObject[]> handlerDictionary;

		private void Awake()
		{
			if (Handlers == null || Handlers.Length == 0)
			{
				return;
			}

			handlerDictionary = new Dictionary<int, GameObject[]>();

			for (int i = 0; i < Handlers.Length; i++)
			{
				// Dictionary.Add throws on a repeated Key, so every handler needs its own key.
				handlerDictionary.Add(Handlers[i].Key, Handlers[i].DisplayObjects);
			}
		}

		private GameObject[] GetDisplayObjects(int pKey)
		{
			if (handlerDictionary.ContainsKey(pKey))
			{
				return handlerDictionary[pKey];
			}
			return null;
		}

		/// <summary>
		/// Compares with Unity object equality, so only the very same object counts as a match.
		/// </summary>
		private bool IsMatch(GameObject pDisplayObject, GameObject[] pComparisonObjects)
		{
			if (pComparisonObjects != null)
			{
				for (int i = 0; i < pComparisonObjects.Length; i++)
				{
					if (pDisplayObject == pComparisonObjects[i])
					{
						return true;
					}
				} 
			}

			return false;
		}

		private void SetActive(GameObject[] pDisplayObjects, bool pValue)
		{
			if (pDisplayObjects == null || pDisplayObjects.Length == 0)
			{
				return;
			}

			for (int i = 0; i < pDisplayObjects.Length; i++)
			{
				if (pDisplayObjects[i] != null)
				{
					pDisplayObjects[i].SetActive(pValue);
				}
			}
		}

		#endregion 

		#region Serializable Class

		[System.Serializable]
		public struct DisplayHandler
		{
			public int Key;                        
			public GameObject[] DisplayObjects;         
		}

		#endregion

	}
}
