/*
 * Shows the end-of-stage result panel and animates gained rewards into view. Display picks the
 * success or fail section, finishes any running reward animation and hides the life buff;
 * SetSuccessExp and ShowSuccessLifeBuff then each show a text and start a rise-and-fade-in
 * sequence. Started sequences are kept so the next Display can snap them to their end state.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using EvtaRio.Library;
using ZaldeTra.Localization;

namespace Rings.UI {
	public class GameResult : MonoBehaviour {
	    
	    [SerializeField] private RectTransform Success;
        [SerializeField] private Text SuccessExp;
        [SerializeField] private Text SuccessLifeBuff;
        [SerializeField] private RectTransform Fail;

        private const Single ANIMATION_DURATION = 1;
        // Every running sequence, since the exp and the life buff each start one.
        System.Collections.Generic.List<Sequence> animatedSequences = new System.Collections.Generic.List<Sequence>();

        private void Awake() {
            // The exp text starts hidden and only SetSuccessExp turns it on; Display does not hide
            // it again.
            SuccessExp.gameObject.SetActive(false);
        }

	    public void Display(Boolean pIsSuccess) {
	        
			this.gameObject.SetActive(true);
            // Result
            if (pIsSuccess)
            {
                Success.gameObject.SetActive(true);
                Fail.gameObject.SetActive(false);
            }
            else
            {
                Success.gameObject.SetActive(false);
                Fail.gameObject.SetActive(true);
            }

            foreach (Sequence tAnimatedSequence in animatedSequences) {
                // Kill(true) completes each tween before killing it, so the graphics land at their
                // original position and colour instead of stopping halfway.
                tAnimatedSequence.Kill(true);
            }
            animatedSequences.Clear();
            SuccessLifeBuff.gameObject.SetActive(false);
        }

        public void SetSuccessExp(UInt32 pExp) {
            SuccessExp.gameObject.SetActive(true);

            String tFormat = LocalizationService.Instance.GetTextByKey(500005.ToString());
            SuccessExp.text = "+ " + String.Format(tFormat, pExp);

            ShowGainAnimation(SuccessExp);
        }

        public void ShowSuccessLifeBuff() {
            SuccessLifeBuff.gameObject.SetActive(true);
            ShowGainAnimation(SuccessLifeBuff);
        }

        private void ShowGainAnimation(Graphic pGraphic) {
            // The resting position and colour are captured before the shift and fade below,
            // because the tweens animate back to them.
            float tOriginalY = pGraphic.rectTransform.localPosition.y;
            Color tOriginalColor = new Color(pGraphic.color.r, pGraphic.color.g, pGraphic.color.b, pGraphic.color.a);

            // Example: a text resting at y 30 starts at y -20 with alpha 0, then over one second
            // rises to 30 while its colour returns to the captured one.
            AdjustY(pGraphic.rectTransform, -50);
            ResetAlphaToZero(pGraphic);

            Sequence animatedSequence = DOTween.Sequence();
            animatedSequences.Add(animatedSequence);
            animatedSequence.Append(pGraphic.rectTransform.DOLocalMoveY(tOriginalY, ANIMATION_DURATION));
            animatedSequence.Join(pGraphic.DOColor(tOriginalColor, ANIMATION_DURATION));
        }

        private void AdjustY(RectTransform pTransform, float pShiftValue) {
            Vector3 tTempPosition = pTransform.localPosition;
            tTempPosition.y += pShiftValue;

            pTransform.localPosition = tTempPosition;
        }

        private void ResetAlphaToZero(Graphic pGraphic) {
            Color tTempColor = pGraphic.color;
            tTempColor.a = 0;

            pGraphic.color = tTempColor;
        }
	}
}
