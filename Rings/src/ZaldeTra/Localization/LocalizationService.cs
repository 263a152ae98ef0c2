using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;

namespace ZaldeTra.Localization
{
	/// <summary>
	/// Texts of the chosen language: setting Localization ("English" or "Taiwan") reads
	/// Resources/Localization/that name, a JSON map of key to text.
	/// </summary>
	public class LocalizationService : MonoBehaviour
	{
		public static LocalizationService Instance { get; private set; }

		private string NowLocalization = string.Empty;
		private Dictionary<string, string> Texts = new Dictionary<string, string>();

		public string Localization
		{
			get
			{
				return NowLocalization;
			}
			set
			{
				NowLocalization = value;
				TextAsset tAsset = Resources.Load<TextAsset>("Localization/" + value);
				Texts = tAsset != null ? JsonConvert.DeserializeObject<Dictionary<string, string>>(tAsset.text) : new Dictionary<string, string>();
			}
		}

		void Awake()
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
		}

		/// <summary>
		/// A key without a text gives the key itself.
		/// </summary>
		public string GetTextByKey(string pKey)
		{
			string tText;
			return Texts.TryGetValue(pKey, out tText) ? tText : pKey;
		}
	}
}
