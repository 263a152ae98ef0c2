/*
 * Plays the opening scene: a panel slides upward in steps while localized subtitles change, then
 * the Map scene loads, and a skip button loads it at once. The coroutine runs about 22 seconds of
 * waits before loading.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using Rings.Audio;

public class RunOpenning : MonoBehaviour {

	[SerializeField] private RectTransform OpenningRect = null;
	[SerializeField] private Text TextSubtitle = null;
	[SerializeField] private Text TextShadow = null;
	private float PlayTime = 1.0f;
	
	//---------------------
	//Unity Methods
	//---------------------
	void Start() {
		// The start position is y -893, below the first stop at -720.
		OpenningRect.anchoredPosition = Vector2.up * (-820 - 73);
		StartCoroutine(PlayOpenning());
	}
	
	//---------------------
	//Public Methods
	//---------------------
	public void OnClickSkip() {

		AudioController.Instance.PlaySound(SoundName.Button);
		SceneManager.LoadScene("Map");
	}
	
	//---------------------
	//Private Methods
	//---------------------
	private IEnumerator PlayOpenning() {

		AudioController.Instance.PlayMusic(MusicName.RunOpen, false);

		ChangeSubtitle("721000");
		yield return new WaitForSeconds(3f);
		ChangeSubtitle("");

		// Each move lasts PlayTime seconds and the coroutine waits the same time, so the next
		// subtitle appears only once the panel has stopped.
		OpenningRect.DOAnchorPos(Vector2.up * -720f, PlayTime);
		yield return new WaitForSeconds(PlayTime);
		ChangeSubtitle("721001");
		yield return new WaitForSeconds(4f);
		ChangeSubtitle("");
		
		OpenningRect.DOAnchorPos(Vector2.up * -446f, PlayTime);
		yield return new WaitForSeconds(PlayTime);
		ChangeSubtitle("721002");
		yield return new WaitForSeconds(3f);
		ChangeSubtitle("");
		
		// This longer step travels from -446 to 500 over two seconds.
		OpenningRect.DOAnchorPos(Vector2.up * 500f, PlayTime + 1.0f);
		yield return new WaitForSeconds(PlayTime + 1.0f);
		ChangeSubtitle("721003");
		yield return new WaitForSeconds(5f);
		ChangeSubtitle("");
		
		OpenningRect.DOAnchorPos(Vector2.up * 896f, PlayTime);
		yield return new WaitForSeconds(PlayTime);
		ChangeSubtitle("721004");
		yield return new WaitForSeconds(2f);
		SceneManager.LoadScene("Map");
	}

	private void ChangeSubtitle(string key) {
		// An empty key clears both texts without a lookup.
		if (string.IsNullOrEmpty(key)) {
			TextSubtitle.text = "";
			TextShadow.text = "";
		}
		else {
			// Literal backslash-n pairs in the localized text become real line breaks, and the
			// shadow text is given the same string.
			TextSubtitle.text = ZaldeTra.Localization.LocalizationService.Instance.GetTextByKey(key).Replace("\\n", "\n");
			TextShadow.text = ZaldeTra.Localization.LocalizationService.Instance.GetTextByKey(key).Replace("\\n", "\n");

		}
	}
}
