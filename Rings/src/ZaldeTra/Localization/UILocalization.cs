using UnityEngine;
using UnityEngine.UI;

namespace ZaldeTra.Localization
{
	/// <summary>
	/// Sits beside a Text: setting Key puts that key's text in it.
	/// </summary>
	public class UILocalization : MonoBehaviour
	{
		private string NowKey;

		public string Key
		{
			get
			{
				return NowKey;
			}
			set
			{
				NowKey = value;
				GetComponent<Text>().text = LocalizationService.Instance.GetTextByKey(value);
			}
		}
	}
}
