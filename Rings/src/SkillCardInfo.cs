/*
 * Detail panel for one skill card: SetSkillCardInfo fills the icon and localized texts and, in
 * gameplay, shows a Use button. Close just destroys the panel. Use notifies PackagePage, destroys
 * the panel, raises the game event matching the card's effect and reports the use to the server.
 */
using UnityEngine;
using UnityEngine.UI;
using Rings.Data;
using Rings.Game;
using EvtaRio.Library;
using ZaldeTra.Localization;

public class SkillCardInfo : MonoBehaviour
{
    [SerializeField]
    private RectTransform ThisRect;
    [SerializeField]
    private Image ImageIcon;
    [SerializeField]
    private Text TextName;
    [SerializeField]
    private Text TextInfo;
    [SerializeField]
    private RectTransform ButtonCloseRect;
    [SerializeField]
    private RectTransform ButtonUseRect;

    private SkillCardData ThisSkillCard;

    public void SetSkillCardInfo(SkillCardData pData, RectTransform parent, bool isgameplay)
    {
        ThisSkillCard = pData;
        ThisRect.SetParent(parent, false);
        ImageIcon.sprite = Resources.Load("Icon/SkillCard/" + pData.Icon, typeof(Sprite)) as Sprite;
        TextName.text = LocalizationService.Instance.GetTextByKey(pData.Name);
        TextInfo.text = LocalizationService.Instance.GetTextByKey(pData.Info);

        if(isgameplay)
        {
            ButtonUseRect.gameObject.SetActive(true);
            // Close moves to (100, -250) only in gameplay, where Use is shown as well.
            ButtonCloseRect.anchoredPosition = new Vector2(100, -250);
        }
    }

    void Start ()
    {
        // Both buttons share OnClick, which tells them apart by the clicked GameObject.
        EventTriggerListener.Get(ButtonCloseRect.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonUseRect.gameObject).onClick += OnClick;
    }

    private void OnClick(GameObject Button)
    {
        if (Button.Equals(ButtonCloseRect.gameObject))
        {
            Destroy(this.gameObject);
        }
        else if(Button.Equals(ButtonUseRect.gameObject))
        {
            PackagePage.Instance.AfterUse();
            // Destroy takes effect at the end of the frame, so OnUseSkillCard still runs with
            // ThisSkillCard set.
            Destroy(this.gameObject);
            OnUseSkillCard();
        }
    }

    private void OnUseSkillCard()
    {
        // Time is cast to int for stop motion and add rings, but passed unchanged for slow motion.
        switch ((SkillCardEffect)ThisSkillCard.Effect)
        {
            case SkillCardEffect.STOP_MOTION:
                {
                    EventCenter.Notify((int)Rings.Game.EventId.STOP_MOTION, new StopMotionEventData((int)ThisSkillCard.Time));
                    break;
                }
            case SkillCardEffect.SLOW_MOTION:
                {
                    EventCenter.Notify((int)Rings.Game.EventId.SLOW_MOTION, new SlowMotionEventData(ThisSkillCard.Time));
                    break;
                }
            case SkillCardEffect.ADD_RINGS:
                {
                    EventCenter.Notify((int)Rings.Game.EventId.ADD_RINGS, new AddRingsEventData((int)ThisSkillCard.Time));
                    break;
                }
        }

        // Sent on every use, including an effect value that matches no case and raises no event.
        ServerAPI.UseSkillCard(ClientData.Instance.ClientAccount.SerialNum, ThisSkillCard.Key);
    }
}
