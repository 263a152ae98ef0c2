/*
 * Runs the lobby screen: it fills the player's face, name, experience bar, action points, coins
 * and reward badge from the client account, and routes the lobby buttons to pages. Awake publishes
 * this object and the setting page through static Instance fields and starts the lobby music.
 * Start asks the server for the account package when connected, then registers the click handlers.
 * SetPlayerState redraws every field and owns the single action-point countdown, whose coroutine
 * writes the remaining seconds back into the account each tick and requests a fresh account
 * package once it reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LobbyPageEvent : MonoBehaviour
{
    #region Public Variable
    public static LobbyPageEvent Instance = null;
    #endregion

    #region Private Variable
    [SerializeField]
    MainPageManager MainPageManagerScript;
    [SerializeField]
    SettingPageEvent SettingPageScript;
    [SerializeField]
    Image ImageFace;
    [SerializeField]
    Text TextName;
    [SerializeField]
    Slider ProgressBarExp;
    [SerializeField]
    Text TextLifePoint;
    [SerializeField]
    Text TextLifeTimer;
    [SerializeField]
    Text TextCoin;
    [SerializeField]
    Button ButtonPackage;
    [SerializeField]
    GameObject PackagePage;
    [SerializeField]
    Button ButtonDaily;
    [SerializeField]
    Button ButtonStore;
    [SerializeField]
    Button ButtonTreasure;
    [SerializeField]
    Button ButtonFriend;
    [SerializeField]
    Button ButtonSetting;
    [SerializeField]
    Button ButtonAddLife;
    [SerializeField]
    Button ButtonAddCoin;
    [SerializeField]
    GameObject ImageHaveAward;
    Coroutine RecoverTimer;
    #endregion
    #region Unity LifeCircle
    private void Awake ()
    {
        Instance = this;
        // Set in Awake, so it is in place before any Start in the scene runs.
        SettingPageEvent.Instance = SettingPageScript;

        //撥放歌曲
        Rings.Audio.AudioController.Instance.PlayMusic (Rings.Audio.MusicName.Lobby,true);
    }
    private void Start ()
    {
        if (ServerAPI.IsServerConnected ())
        {
            Debug.Log (ClientData.Instance.ClientAccount.SerialNum);
            ServerAPI.GetClientAccountPackage (ClientData.Instance.ClientAccount.SerialNum);
        }
        // Every button shares the one OnClick handler, which tells them apart by comparing the
        // clicked GameObject.
        AddListener ();
    }
    #endregion

    #region Private Method
    private void AddListener()
    {
        EventTriggerListener.Get (ButtonPackage.gameObject).onClick += OnClick;
        EventTriggerListener.Get (ButtonDaily.gameObject).onClick += OnClick;
        EventTriggerListener.Get (ButtonStore.gameObject).onClick += OnClick;
        EventTriggerListener.Get (ButtonTreasure.gameObject).onClick += OnClick;
        EventTriggerListener.Get (ButtonFriend.gameObject).onClick += OnClick;
        EventTriggerListener.Get (ButtonSetting.gameObject).onClick += OnClick;
        EventTriggerListener.Get (ButtonAddLife.gameObject).onClick += OnClick;
        EventTriggerListener.Get (ButtonAddCoin.gameObject).onClick += OnClick;
    }
    void OnClick(GameObject Button)
    {
        //播放UI按下的聲音
        Rings.Audio.AudioController.Instance.PlaySound (Rings.Audio.SoundName.Button);
        //打開背包
        if ( Button.Equals (ButtonPackage.gameObject) )
        {
            // Only opens the bag; a click while it is already open does nothing.
            if ( !PackagePage.activeSelf )
            {
                PackagePage.SetActive (true);
            }
        }
        //打開每日獎勵的面板
        else if ( Button.Equals (ButtonDaily.gameObject) )
        {
            StartCoroutine (MainPageManagerScript.OpenPage (MainPageType.DailyReward));
        }

        //打開商店
        else if ( Button.Equals (ButtonStore.gameObject) )
        {
            StartCoroutine (MainPageManagerScript.OpenPage (MainPageType.Store));
        }
        //打開寶箱
        else if ( Button.Equals (ButtonTreasure.gameObject) )
        {
            StartCoroutine (MainPageManagerScript.OpenPage (MainPageType.Treasure));
        }
        //打開共同遊戲者
        else if ( Button.Equals (ButtonFriend.gameObject) )
        {
            StartCoroutine (MainPageManagerScript.OpenPage (MainPageType.Friend));
        }
        //打開設置面板
        else if ( Button.Equals (ButtonSetting.gameObject) )
        {
            StartCoroutine (MainPageManagerScript.OpenPage (MainPageType.Setting));
        }
        //打開和大廳面板一樣，但切換到ActionPoint的面板
        else if ( Button.Equals (ButtonAddLife.gameObject) )
        {
            // StartCoroutine runs OpenPage at once up to its first yield, so the store page is
            // already active when SwitchPage is called. The exception is when a page move is still
            // running and OpenPage skips the opening.
            StartCoroutine (MainPageManagerScript.OpenPage (MainPageType.Store));
            StorePageEvent.Instance.SwitchPage (new bool[3] { true, false, false });
        }
        //打開商店並切換到第一個面板
        else if ( Button.Equals (ButtonAddCoin.gameObject) )
        {
            StartCoroutine (MainPageManagerScript.OpenPage (MainPageType.Store));
            // Same as the add-life button: the store opens and its first tab is selected.
            StorePageEvent.Instance.SwitchPage (new bool[3] { true, false, false });
        }
    }
    #endregion

    #region Public Method
    /// <summary>
    /// Refreshes every lobby field from ClientData.Instance.ClientAccount. One countdown runs at a
    /// time: a refresh stops the running one and starts again from the seconds it left, unless it
    /// shows 00:00 and is about to ask for the account package.
    /// </summary>
    public void SetPlayerState()
    {
        ClientData ClientDataScript = ClientData.Instance;

        //設置左上角選單按鈕上的通知
        if ( ClientDataScript.ClientAccount.TodayAwardGotStatus == 0 )
            ImageHaveAward.SetActive (true);
        else
            ImageHaveAward.SetActive (false);

        //設置玩家頭貼和名子
        ImageFace = SetUsualUseUI.SetFace (ImageFace, ClientDataScript.ClientAccount.FaceType);

        TextName.text = ClientDataScript.ClientAccount.Name;
        //設置ProgressBarexp用的值
        ProgressBarExp.value = (float)(ClientDataScript.ClientAccount.Experience % ClientDataScript.ClientAccount.ExpReachPeak) / (float)ClientDataScript.ClientAccount.ExpReachPeak;
        //設置體力和持續時間
        TextLifePoint.text = ClientDataScript.ClientAccount.ActionPoint.ToString ();
        TextLifeTimer.text = MathTime (ClientDataScript.ClientAccount.APRecoverSec);

        TextCoin.text = ClientDataScript.ClientAccount.Coin.ToString ();
        // With 3 points and 90 seconds, the old countdown stops and a new one starts at 01:30.
        // With 5 or more points, it stops and the timer is set to 00:00.
        if ( RecoverTimer != null && ( ClientDataScript.ClientAccount.APRecoverSec > 0 || ClientDataScript.ClientAccount.ActionPoint >= 5 ) )
            StopCoroutine (RecoverTimer);
        if ( ClientDataScript.ClientAccount.APRecoverSec > 0 && ClientDataScript.ClientAccount.ActionPoint < 5 )
        {
            RecoverTimer = StartCoroutine (PlayRecoverTimer ());
        }
        else if ( ClientDataScript.ClientAccount.ActionPoint >= 5 )
        {
            // Full points need no recovery, so the stored seconds are zeroed and the label shows
            // 00:00.
            ClientDataScript.ClientAccount.APRecoverSec = 0;
            TextLifeTimer.text = MathTime (ClientDataScript.ClientAccount.APRecoverSec);
        }
    }
    /// <summary>
    /// Formats seconds as two-digit minutes and seconds: 125 gives 2 and 5, printed 02:05. Minutes
    /// of 100 or more are printed in full, so 6000 gives 100:00.
    /// </summary>
    string MathTime(int time)
    {
        int min = time / 60;
        int sec = time % 60;
        string min_str = "0";
        string sec_str = "0";
        if ( min < 10 )
            min_str += min.ToString ();
        else
            min_str = min.ToString ();
        if ( sec < 10 )
            sec_str += sec.ToString ();
        else
            sec_str = sec.ToString ();

        return string.Format ("{0}:{1}", min_str, sec_str);
    }
    #endregion

    #region Corountine

    System.Collections.IEnumerator PlayRecoverTimer()
    {
        ClientData ClientDataScript = ClientData.Instance;
        int RecoverTime = ClientDataScript.ClientAccount.APRecoverSec;

        // Counts down inclusively, so 3 seconds shows 00:03, 00:02, 00:01 and 00:00 for one
        // real-time second each, unaffected by Time.timeScale.
        for ( int i = RecoverTime; i >= 0; i-- )
        {
            // Kept in the account, so a refresh without a new account package goes on from here.
            ClientDataScript.ClientAccount.APRecoverSec = (ushort)i;
            TextLifeTimer.text = MathTime (i);
            yield return new WaitForSecondsRealtime (1);
        }
        // Only reached when the countdown is not stopped before it ends.
        ServerAPI.GetClientAccountPackage (ClientDataScript.ClientAccount.SerialNum);
        yield return null;
    }
    #endregion
}
