/*
 * Fills one page of the country picker from state data, with an optional map image loaded from
 * Resources and a localized title, and releases the sprite in DoFinalization.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using System;
using EvtaRio.Library;
using ZaldeTra.Localization;
using GDEDataType;
using GameDataEditor;

namespace Rings.UI {
    public class CountryPage : MonoBehaviour {
        
		[SerializeField] private Image Map;
		[SerializeField] private UILocalization Title;

		private Sprite countrySprite;

        public void DoInitialization(GDEStateData pStateData) {

            // With no image name the sprite is left unchanged and the image is not enabled here.
            if (!string.IsNullOrEmpty(pStateData.MapImage)) {
                this.countrySprite = Resources.Load<Sprite>("Image/State/Map/" + pStateData.MapImage);
                Map.sprite = countrySprite;
                Map.enabled = true;
            }
            // The title's localization key is Name cast to UInt32 and written as decimal text.
            Title.Key = ((UInt32)pStateData.Name).ToString();
        }

        public void DoFinalization() {
			Resources.UnloadAsset(countrySprite);
        }
    }
}
