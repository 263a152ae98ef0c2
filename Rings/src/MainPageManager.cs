/*
 * Slides a shared panel in and out and shows one of five pages inside it. OpenPage moves the panel
 * to its local origin, sizes the background for the chosen page and activates that page.
 * ClosePage, also started by a click on the invisible backdrop, moves the panel 1000 units right
 * and deactivates the page recorded in NowPage. Both tell EventCenter which touch layer is active
 * and share IsRunPage, so a call made while a move is running does nothing but send that
 * notification.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using EvtaRio.Library;
using DG.Tweening;

public class MainPageManager : MonoBehaviour
{

    #region Public Variable
    #endregion

    #region Private Variable
    [SerializeField]
    RectTransform ThisRect;
    MainPageType NowPage;
    public Image ImageInvisibleBack;
    public RectTransform RectImageBack;
    [SerializeField]
    GameObject StorePage;
    [SerializeField]
    GameObject TreasurePage;
    [SerializeField]
    GameObject FriendPage;
    [SerializeField]
    GameObject DailyRewardPage;
    [SerializeField]
    GameObject SettingPage;

    /// <summary>
    /// True for the PageMoveTime seconds of a move; it is what drops overlapping open and close
    /// calls.
    /// </summary>
    bool IsRunPage = false;
    #endregion

    #region Const Variable
    readonly float PageMoveTime = 0.25f;
    #endregion

    #region Private Method

    private void Start ()
    {
        EventTriggerListener.Get (ImageInvisibleBack.gameObject).onClick += OnClick;
    }

    void OnClick(GameObject Button)
    {
        if ( Button.Equals (ImageInvisibleBack.gameObject) )
        {
            StartCoroutine (ClosePage ());
        }
    }
    #endregion

    #region Public Method
    public IEnumerator OpenPage(MainPageType ReadyOpen)
    {
        // Sent before the guard, so the touch layer switches even when the open is skipped.
        EventCenter.Notify ((int)TouchPanelOrder.MainPage); //MainPage用的觸控層級

        if ( !IsRunPage )
        {
            IsRunPage = true;
            //將此Rect移動下來
            ThisRect.DOLocalMove (Vector3.zero, PageMoveTime);
            //記錄下應該啟用的面板是是什麼
            NowPage = ReadyOpen;
            //根據面板的不同，改變Image的大小
            switch ( ReadyOpen )
            {
                case MainPageType.DailyReward:
                    // Every page keeps a width of 700; only the height changes, from 650 for daily
                    // reward to 950 for friends.
                    RectImageBack.sizeDelta = new Vector2 (700, 650);
                    DailyRewardPage.SetActive (true);
                    break;
                case MainPageType.Store:
                    RectImageBack.sizeDelta = new Vector2 (700, 800);
                    StorePage.SetActive (true);
                    break;
                case MainPageType.Treasure:
                    RectImageBack.sizeDelta = new Vector2 (700, 900);
                    TreasurePage.SetActive (true);
                    break;
                case MainPageType.Friend:
                    RectImageBack.sizeDelta = new Vector2 (700, 950);
                    FriendPage.SetActive (true);
                    break;
                case MainPageType.Setting:
                    RectImageBack.sizeDelta = new Vector2 (700, 700);
                    SettingPage.SetActive (true);
                    break;
            }
            // The flag clears only after the same duration given to DOLocalMove, so it covers the
            // whole slide.
            yield return new WaitForSeconds (PageMoveTime);
            IsRunPage = false;
        }
        yield return null;
    }
    //關閉此頁的方法
    public IEnumerator ClosePage()
    {
        EventCenter.Notify ((int)TouchPanelOrder.Base); //MainPage用的觸控層級
        if ( !IsRunPage )
        {
            ThisRect.DOLocalMove (Vector3.right * 1000, PageMoveTime);
            IsRunPage = true;
            // The page is switched off only after the slide-out finishes, so it stays visible
            // while moving away.
            yield return new WaitForSeconds (PageMoveTime);
            // Relies on NowPage from the last OpenPage, so the page deactivated is the one opened
            // last.
            switch ( NowPage )
            {
                case MainPageType.Store:
                    StorePage.SetActive (false);
                    break;
                case MainPageType.Treasure:
                    TreasurePage.SetActive (false);
                    break;
                case MainPageType.Friend:
                    FriendPage.SetActive (false);
                    break;
                case MainPageType.DailyReward:
                    DailyRewardPage.SetActive (false);
                    break;
                case MainPageType.Setting:
                    SettingPage.SetActive (false);
                    break;

            }
            IsRunPage = false;
        }
        yield return null;
    }
    #endregion

}
