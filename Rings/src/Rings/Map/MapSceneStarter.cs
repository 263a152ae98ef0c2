using System.Collections.Generic;
using UnityEngine;
using EvtaRio.Library;
using GameDataEditor;
using GameDataHelper;
using GDEDataType;
using Rings.UI;

namespace Rings.Map {
	/// <summary>
	/// Starts the Map scene: loads the GDE data, then shows the country select with the states;
	/// entering a country (event 1) or going back (event 3) hides it.
	/// </summary>
	public class MapSceneStarter : MonoBehaviour {

		public const string GDE_DATA_NAME = "gde_data";

		void Start() {
			EventCenter.AddListener(1, OnCountryClosed);
			EventCenter.AddListener(3, OnCountryClosed);
			new GDEHelper().StartLoading(GDE_DATA_NAME, ShowCountryUI);
		}

		void OnDestroy() {
			EventCenter.RemoveListener(1, OnCountryClosed);
			EventCenter.RemoveListener(3, OnCountryClosed);
		}

		private void ShowCountryUI() {
			UIManager.FindCanvas();
			CountryUI tCountryUI = (CountryUI)UIManager.GetUI(CountryUI.PREFAB_NAME);
			tCountryUI.Display(new List<GDEStateData> {
				new GDEStateData(GDEItemKeys.State_Taiwan),
				new GDEStateData(GDEItemKeys.State_California)
			});
		}

		private void OnCountryClosed(EventData pData) {
			UIManager.HideUI(CountryUI.PREFAB_NAME);
		}
	}
}
