/*
 * Drives the start screen: Start connects to the server, shows the version, picks the language and
 * routes button clicks to OnClick. OnClick compares the clicked GameObject against each serialized
 * control to decide what to show. Page switches go through ChangePage, which sub-pages such as
 * UserLoginEvent also call through their StartPageEvent reference. StartLoginType records the
 * chosen login path before the next page or server call.
 */
using UnityEngine;
using UnityEngine.UI;
using Rings.Data;
using Rings.UI;
using Rings.Audio;
using ZaldeTra.Localization;

/// 呼叫登入事件
public class StartPageEvent : MonoBehaviour
{
    /// <summary>
    /// Set when leaving the login choice page: Password for user login, Guess for guest login.
    /// </summary>
    public LoginType StartLoginType;

    #region Unity Editor 內設定的物件

    //--帳號登入前
    [SerializeField]
    private GameObject ImageLogo;            //遊戲Logo與權利聲明圖片
    [SerializeField]
    private Text TextVersion;                //遊戲版本文字

    [SerializeField]
    private Button ButtonPressStart;         //Press Start 按鈕

    [SerializeField]
    private GameObject ImageAlphaBack;       //半透明背景

    [SerializeField]
    public GameObject StartLogin;           //登入選擇頁面

    [SerializeField]
    private Button ButtonUserLogin;          //User Login 按鈕
    [SerializeField]
    private Button ButtonFBLogin;            //Facebook Login 按鈕
    [SerializeField]
    private Button ButtonGuestLogin;         //Guest Login 按鈕

    public GameObject CreateAccount;         //建立帳號頁面
    public GameObject UserLogin;            //密碼登入頁面
    public GameObject ForgetPassword;        //忘記密碼頁面
    public GameObject ContactService;        //聯絡客服頁面
    public GameObject CharacterSelection;    //角色名稱設定頁面

    //--帳號登入後
    [SerializeField]
    private Button ButtonAboutGame;          //About Game按鈕
    [SerializeField]
    private GameObject AboutGame;           //遊戲說明

    [SerializeField]
    private Image ImageCloseAbout1;          //About Game 關閉按鈕
    [SerializeField]
    private Image ImageCloseAbout2;          //About Game 關閉按鈕
    #endregion

    /// <summary>
    /// Overwritten by each Awake, so it refers to the most recently awakened instance.
    /// </summary>
    public static StartPageEvent Instance = null;
    void Awake()
    {
        Instance = this;
        // Loads configuration in Awake, before this object's Start connects to the server.
        GameConfigManager.Instance.LoadConfigsIfNeeded();
    }

    void Start()
    {
        ServerAPI.ServerConnect();
        // Appends to the text set in the editor, so a label "v" with version 1.2 shows "v1.2".
        TextVersion.text += Application.version;

        StartLanguage();
        // All seven controls share one OnClick handler, which tells them apart by their
        // GameObject.
        AddEventListener();
        AudioController.Instance.PlayMusic(MusicName.Start, true);
    }

    private void AddEventListener()
    {
        EventTriggerListener.Get(ButtonPressStart.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonUserLogin.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonFBLogin.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonGuestLogin.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonAboutGame.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ImageCloseAbout1.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ImageCloseAbout2.gameObject).onClick += OnClick;
    }

    void OnClick(GameObject Button)
    {
        AudioController.Instance.PlaySound(SoundName.Button);

        if (Button.Equals(ButtonPressStart.gameObject))
        {
            // Hides the title controls and opens the login choice page over the translucent
            // background.
            ButtonPressStart.gameObject.SetActive(false);
            ButtonAboutGame.gameObject.SetActive(false);
            ImageAlphaBack.SetActive(true);
            StartLogin.SetActive(true);
        }
        else if (Button.Equals(ButtonUserLogin.gameObject))
        {
            StartLoginType = LoginType.Password;
            ChangePage(StartLogin, UserLogin);
        }
        else if (Button.Equals(ButtonFBLogin.gameObject))
        {
            // The localized body holds literal backslash-n sequences, which Replace turns into
            // real line breaks.
            SystemTips.Instance.ShowMessage(
                LocalizationService.Instance.GetTextByKey("900000"),
                LocalizationService.Instance.GetTextByKey("900029").Replace("\\n","\n"),
                "OK",null);
        }
        else if (Button.Equals(ButtonGuestLogin.gameObject))
        {
            //做遊客登入
            StartLoginType = LoginType.Guess;
            // With no stored guest registration the player goes to name setup first; otherwise the
            // stored guest number goes straight to the server.
            if (!PlayerPrefsManager.IsRegisterGuess) {
                ChangePage(StartLogin, CharacterSelection);

            } else {
                Debug.Log("Guess");
                ServerAPI.GuestLogin((ulong)PlayerPrefsManager.RegisterGuessNum);
            }
        }
        else if (Button.Equals(ButtonAboutGame.gameObject))
        {
            ImageAlphaBack.SetActive(true);
            AboutGame.SetActive(true);
        }
        else if (Button.Equals(ImageCloseAbout1.gameObject) || Button.Equals(ImageCloseAbout2.gameObject))
        {
            ImageAlphaBack.SetActive(false);
            AboutGame.SetActive(false);
        }
    }

    /// <summary>
    /// 切換下個頁面，並不刪除原頁面
    /// </summary>
    public void ChangePage(GameObject NowPage, GameObject NextPage)
    {
        NowPage.SetActive(false);
        NextPage.SetActive(true);

        // Matches by GameObject name, so the logo is hidden only for a page named exactly
        // "CharacterSelection" and shown for every other page.
        if (NextPage.name == "CharacterSelection")
        {
            ImageLogo.SetActive(false);
        }
        else
        {
            ImageLogo.SetActive(true);
        }
    }

    /// <summary>
    /// 設定遊戲在初次遊玩進入時的語言
    /// </summary>
    private void StartLanguage() {
        // Only the first launch derives the language from the system setting; the flag then keeps
        // the stored choice from being overwritten.
        if (!PlayerPrefsManager.IsSetLanguage) {
            Debug.Log(Application.systemLanguage);
            // Both Chinese and ChineseTraditional map to "Taiwan"; any other system language falls
            // back to "English".
            switch (Application.systemLanguage) {
                case SystemLanguage.Chinese: {
                        // 中文 設置為中文.
                        PlayerPrefsManager.NowLanguage = "Taiwan";
                    }
                    break;
                case SystemLanguage.ChineseTraditional: {
                        // 繁體中文 設置為中文.
                        PlayerPrefsManager.NowLanguage = "Taiwan";
                    }
                    break;
                default: {
                        // 預設語言英文.
                        PlayerPrefsManager.NowLanguage = "English";
                    }
                    break;
            }
            PlayerPrefsManager.IsSetLanguage = true;
        }
        // Applied on every launch, whether the value was just chosen or stored earlier.
        LocalizationService.Instance.Localization = PlayerPrefsManager.NowLanguage;
    }
}
