/*
 * Handles the email and password login page. Awake builds the two regexes and prefills the email
 * from the last login; Start wires every button to OnClick. The login button sends credentials to
 * the server only when IncorrectInput finds nothing wrong. The other buttons pass page switches to
 * the StartPageEvent set in the editor, hiding this page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

using Rings.UI;
using Rings.Audio;
using ZaldeTra.Localization;

/// 呼叫密碼登入事件
public class UserLoginEvent : MonoBehaviour 
{
    [SerializeField]
    private StartPageEvent StartPageEventScript;

    /// <summary>
    /// Cached in Awake as this page's own GameObject and passed to ChangePage as the page to hide.
    /// </summary>
    private GameObject ThisPage;

    #region Unity Editor 內設定的物件
    [SerializeField]
    private InputField InputFieldEmail;          //信箱輸入欄
    [SerializeField]
    private InputField InputFieldPassword;       //密碼輸入欄
    [SerializeField]
    private Button ButtonLogin;                  //Login按鈕
    [SerializeField]
    private Button ButtonCreateAccount;          //Create Account按鈕
    [SerializeField]
    private Button ButtonForget;                 //Forget Password按鈕
    [SerializeField]
    private Button ButtonTroubleLogin;           //Trouble with Login按鈕

    [SerializeField]
    private Image ImageReturnToFLogin;                      //將頁面返回 StartLogin
    #endregion

    private Regex EmailRegex;
    private Regex PasswordRegex;


    void Awake()
    {
        ThisPage = this.gameObject;
        SetRegex();

        // The field starts with the stored email rather than empty.
        InputFieldEmail.text = PlayerPrefsManager.LastLoginEmail;
    }

    void Start()
    {
        AddEventListener();
    }

    /// <summary>
    /// 用來設定Email與密碼輸入時的可用格式
    /// </summary>
    private void SetRegex()
    {
        // Case-insensitive email check: a local part that is either quoted or has no consecutive
        // dots, then either a bracketed numeric address or dotted domain labels ending in a 2 to 6
        // letter suffix.
        EmailRegex = new Regex(@"^(?("")("".+?""@)|(([0-9a-zA-Z]((\.(?!\.))|[-!#\$%&'\*\+/=\?\^`\{\}\|~\w])*)(?<=[0-9a-zA-Z])@))(?(\[)(\[(\d{1,3}\.){3}\d{1,3}\])|(([0-9a-zA-Z][-\w]*[0-9a-zA-Z]\.)+[a-zA-Z]{2,6}))$", RegexOptions.IgnoreCase);
        // Allows letters and digits only; IncorrectInput checks the length separately.
        PasswordRegex = new Regex(@"^[0-9a-zA-Z]+$");
    }

    private void AddEventListener()
    {
        EventTriggerListener.Get(ButtonLogin.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonCreateAccount.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonForget.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ButtonTroubleLogin.gameObject).onClick += OnClick;
        EventTriggerListener.Get(ImageReturnToFLogin.gameObject).onClick += OnClick;
    }
    void OnClick(GameObject Button)
    {
        AudioController.Instance.PlaySound(SoundName.Button);

        // IncorrectInput returns true on any problem, so the server call happens only when it
        // returns false.
        if (Button.Equals(ButtonLogin.gameObject))
        {
            //InputField的輸入錯誤
            if (!IncorrectInput())
                //信箱密碼登入
                ServerAPI.PasswordLogin(InputFieldEmail.text, InputFieldPassword.text);

        }
        else if (Button.Equals(ButtonCreateAccount.gameObject))
        {
            // this.gameObject is the same object as ThisPage, so every branch hides this page.
            StartPageEventScript.ChangePage(this.gameObject, StartPageEventScript.CreateAccount);
        }
        else if (Button.Equals(ButtonForget.gameObject))
        {
            StartPageEventScript.ChangePage(ThisPage, StartPageEventScript.ForgetPassword);
        }
        else if (Button.Equals(ButtonTroubleLogin.gameObject))
        {
            StartPageEventScript.ChangePage(ThisPage, StartPageEventScript.ContactService);
        }
        else if (Button.Equals(ImageReturnToFLogin.gameObject))
        {
            StartPageEventScript.ChangePage(ThisPage, StartPageEventScript.StartLogin);
        }
    }

    /// <summary>
    /// Email與密碼輸入格式錯誤
    /// </summary>
    private bool IncorrectInput()
    {
        // An empty field fails without any popup, so the click does nothing.
        if (string.IsNullOrEmpty(InputFieldEmail.text) || string.IsNullOrEmpty(InputFieldPassword.text))
            return true;

        if (!EmailRegex.IsMatch(InputFieldEmail.text))
        {
            SystemTips.Instance.ShowMessage(
                LocalizationService.Instance.GetTextByKey("900000"), 
                LocalizationService.Instance.GetTextByKey("900027"), 
                "OK", null);
            return true;
        }

        if (!PasswordRegex.IsMatch(InputFieldPassword.text))
        {
            SystemTips.Instance.ShowMessage(
                LocalizationService.Instance.GetTextByKey("900000"), 
                LocalizationService.Instance.GetTextByKey("900028"), 
                "OK", null);
            return true;
        }

        // Length must be 6 to 10 characters: "abc12" (5) fails and "abc123" (6) passes. A password
        // of the wrong length shows the same message as one with bad characters.
        if (InputFieldPassword.text.Length < 6 || InputFieldPassword.text.Length > 10)
        {
            SystemTips.Instance.ShowMessage(
                LocalizationService.Instance.GetTextByKey("900000"),
                LocalizationService.Instance.GetTextByKey("900028"),
                "OK", null);
            return true;
        }

        return false;
    }
}
