/*
 * Describes an exchange combination: a key, a coin amount and an ordered list of collect-item
 * values. GetCloneInstance copies the list into a new one, so edits to the clone's list never
 * reach the prototype.
 */
namespace GMProtocol.DataType
{
	using System.Collections.Generic;
	using Newtonsoft.Json;

	public class CollectItemXchgCombo {
		public CollectItemXchgCombo() {
			Key = string.Empty;
			Coin = 0;
			CollectCombo = new List<uint>();
		}

		/// <summary>
		/// Zero arguments are dropped and the rest keep their order, so the list holds zero to six
		/// entries. For example, (key, 500, 3, 0, 7, 0, 0, 0) yields a CollectCombo of [3, 7].
		/// </summary>
		public CollectItemXchgCombo(string pKey, ulong pCoin, uint pCollect01, uint pCollect02, uint pCollect03, uint pCollect04, uint pCollect05, uint pCollect06) {
			Key = pKey;
			Coin = pCoin;

			CollectCombo = new List<uint>();
			if (pCollect01 > 0) { CollectCombo.Add(pCollect01); }
			if (pCollect02 > 0) { CollectCombo.Add(pCollect02); }
			if (pCollect03 > 0) { CollectCombo.Add(pCollect03); }
			if (pCollect04 > 0) { CollectCombo.Add(pCollect04); }
			if (pCollect05 > 0) { CollectCombo.Add(pCollect05); }
			if (pCollect06 > 0) { CollectCombo.Add(pCollect06); }
		}

		public string Key { get; set; }
		public ulong Coin { get; set; }
		public List<uint> CollectCombo { get; set; }

		public static CollectItemXchgCombo GetCloneInstance(CollectItemXchgCombo pPrototype) {
			var aInstance = new CollectItemXchgCombo();
			aInstance.Key = pPrototype.Key;
			aInstance.Coin = pPrototype.Coin;
			aInstance.CollectCombo = new List<uint>();
			// The Count check only skips an empty loop; a null list on the prototype would throw.
			if (pPrototype.CollectCombo.Count > 0) {
				foreach (var i in pPrototype.CollectCombo) {
					aInstance.CollectCombo.Add(i);
				}
			}
			return aInstance;
		}
	}
}
