/*
 * Holds one reward bundle: a key, signed experience, coin and action-point amounts, and per-key
 * counts of skill cards and collect items. The parameterless constructor starts everything at zero
 * with an empty key and empty dictionaries. The JSON constructor takes every value as given.
 * GetCloneInstance builds a copy with new dictionaries, so changing the copy's counts leaves the
 * prototype unchanged.
 */
namespace GMProtocol.DataType
{
	using System.Collections.Generic;
	using Newtonsoft.Json;

	public class Awards {
		public Awards() {
			Key = string.Empty;
			AddExperience = 0;
			AddCoin = 0;
			AddActionPoint = 0;
			AddSkillCard = new Dictionary<string, uint>();
			AddCollectItem = new Dictionary<string, uint>();
		}

		/// <summary>
		/// Stores both dictionaries by reference rather than copying them, so the caller and this
		/// instance share them.
		/// </summary>
		[JsonConstructor]
		public Awards(string pKey, int pAddExperience, int pAddCoin, int pAddActionPoint, Dictionary<string, uint> pAddSkillCard, Dictionary<string, uint> pAddCollectItem) {
			Key = pKey;
			AddExperience = pAddExperience;
			AddCoin = pAddCoin;
			AddActionPoint = pAddActionPoint;
			AddSkillCard = pAddSkillCard;
			AddCollectItem = pAddCollectItem;
		}

		public string Key { get; set; }
		public int AddExperience { get; set; }
		public int AddCoin { get; set; }
		public int AddActionPoint { get; set; }
		public Dictionary<string, uint> AddSkillCard { get; set; }
		public Dictionary<string, uint> AddCollectItem { get; set; }

		public static Awards GetCloneInstance(Awards pPrototype) {
			var aInstance = new Awards();
			aInstance.Key = pPrototype.Key;
			aInstance.AddExperience = pPrototype.AddExperience;
			aInstance.AddCoin = pPrototype.AddCoin;
			aInstance.AddActionPoint = pPrototype.AddActionPoint;

			aInstance.AddSkillCard = new Dictionary<string, uint>();
			aInstance.AddCollectItem = new Dictionary<string, uint>();

			// The Count checks only skip an empty loop; a null dictionary on the prototype would
			// throw here.
			if (pPrototype.AddSkillCard.Count > 0) {
				foreach (KeyValuePair<string, uint> i in pPrototype.AddSkillCard) {
					aInstance.AddSkillCard[i.Key] = i.Value;
				}
			}
			if (pPrototype.AddCollectItem.Count > 0) {
				foreach (KeyValuePair<string, uint> i in pPrototype.AddCollectItem) {
					aInstance.AddCollectItem[i.Key] = i.Value;
				}
			}
			return aInstance;
		}
	}
}
