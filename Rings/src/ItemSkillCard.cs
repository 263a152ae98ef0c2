/*
 * Shows one owned skill card as an icon with its count, and on request opens a SkillCardInfo panel
 * for it under the stored canvas.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Rings.Data;
using Rings.Game;
using EvtaRio.Library;

public class ItemSkillCard : MonoBehaviour
{
    [SerializeField]
    private RectTransform ThisRect;
    [SerializeField]
    private SkillCardData ThisSkillCard;
    [SerializeField]
    private RectTransform CanvasRect;

    [SerializeField]
    private Image ImageIcon;
    [SerializeField]
    private Text TextOwn;

    public void SetSkillCard(string skillcardkey, uint amount, RectTransform parent, RectTransform canvasrect)
    {
        CanvasRect = canvasrect;
        ThisRect.SetParent(parent, false);
        this.gameObject.SetActive(true);

        // The key is resolved through the skill card config; the icon sprite loads from
        // Icon/SkillCard/ plus the card's Icon name.
        ThisSkillCard = GameConfigManager.Instance.SkillCardConfig.GetSkillCardData(skillcardkey);
        ImageIcon.sprite = Resources.Load("Icon/SkillCard/" + ThisSkillCard.Icon, typeof(Sprite)) as Sprite;
        TextOwn.text = amount.ToString();
    }

    public void ShowInfo()
    {
        StartCoroutine(RunShowInfo());
    }

    /// <summary>
    /// Shows loading, creates the info panel, waits a frame, configures it, then waits another
    /// frame before removing the loading indicator.
    /// </summary>
    private IEnumerator RunShowInfo()
    {
        Loading.Instance.ShowLoading(false);
        SkillCardInfo skillcardinfo = (Instantiate(Resources.Load("Prefab/UI/SkillCardInfo", typeof(GameObject))) as GameObject).GetComponent<SkillCardInfo>();
        yield return null;

        bool isgameplay = false;
        string sceneName = SceneManager.GetActiveScene().name;
        // The panel's Use button appears only when the active scene is named GamePlay.
        if (sceneName == "GamePlay")
        {
            isgameplay = true;
        }
        
        skillcardinfo.SetSkillCardInfo(ThisSkillCard, CanvasRect, isgameplay);
        yield return null;

        Loading.Instance.DestroyLoading();
    }
}
