/*
 * Shows the result panel for a gain attempt, turning on either the success or the fail section and
 * letting the caller set the success text.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using EvtaRio.Library;
using ZaldeTra.Localization;

namespace Rings.UI {
	public class GainResult : MonoBehaviour {
	    
	    [SerializeField] private RectTransform Success = null;
	    [SerializeField] private Text SuccessMessage = null;
	    [SerializeField] private RectTransform Fail = null;

	    public void Display(Boolean pIsSuccess) {
	        
			// The panel activates itself first, so Display also works when it starts hidden.
			this.gameObject.SetActive(true);
			// Result
			if (pIsSuccess) {
				Success.gameObject.SetActive(true);
				Fail.gameObject.SetActive(false);
			} else {
				Success.gameObject.SetActive(false);
				Fail.gameObject.SetActive(true);
			}
	    }

		public void SetSuccessMessage(String pText) {
			SuccessMessage.text = pText;
		}
	}
}
