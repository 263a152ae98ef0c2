/*
 * Base for UI screens: on wake it makes sure a localization service exists, and on destruction it
 * tells any listener which screen went away.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using GameDataEditor;
using EvtaRio.Library;
using ZaldeTra.Localization;

using Rings.Map;
using Rings.Audio;

namespace Rings.UI {
	public class BaseUI : MonoBehaviour {
		
		public Action<BaseUI> OnUIDestroy = null;
		
		protected virtual void Awake() {
			
			// 初始化本地语言服务，用于字符串本地化
			if (LocalizationService.Instance == null) {

				GameObject tGameObject = new GameObject("Localization");
				tGameObject.AddComponent<LocalizationService>();

				// Kept across scene loads so later screens find this service instead of creating
				// another.
				DontDestroyOnLoad(tGameObject);
			}
		}
		
		protected virtual void OnDestroy() {
			
			if (OnUIDestroy != null) {
				OnUIDestroy.Invoke(this);
			}
		}
	}
}
