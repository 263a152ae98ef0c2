/*
 * Drives a Unity settings page. Awake registers the static instance, builds the email and password
 * patterns and seeds the volume sliders from the audio controller. Start wires every clickable
 * element to a single OnClick dispatcher and hooks the sliders. OnClick plays a click sound and
 * then compares the sender with each serialized button in turn, to open or close a sub-panel,
 * switch language, or validate input before calling ServerAPI. SetSettingPage fills the profile
 * texts, rebuilds the face picker and shows or hides buttons by login type. It stores that type so
 * that the language buttons can redraw the page.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GMProtocol.DataType;
using Rings.Audio;
using ZaldeTra.Localization;
using UnityEngine;
using UnityEngine.UI;

public class SettingPageEvent : MonoBehaviour
{
	[SerializeField]
	private MainPageManager MainPageManagerScript;

	[SerializeField]
	private Image ImageFace;

	[SerializeField]
	private Text TextID;

	[SerializeField]
	private Text TextName;

	[SerializeField]
	private Text TextEmail;

	[SerializeField]
	private Text TextAccountState;

	[SerializeField]
	private Button ButtonFBBinding;

	[SerializeField]
	private Button ButtonMusic;

	[SerializeField]
	private Button ButtonBinding;

	[SerializeField]
	private Button ButtonModify;

	[SerializeField]
	private Button ButtonReport;

	[SerializeField]
	private Button ButtonTaiwan;

	[SerializeField]
	private Button ButtonAmerica;

	[SerializeField]
	private GameObject EditAccount;

	[SerializeField]
	private Image ImageFaceBack;

	[SerializeField]
	private Image ImageFaceUp;

	[SerializeField]
	private InputField InputFieldName;

	[SerializeField]
	private Button ButtonEditName;

	[SerializeField]
	private Button ButtonDoEditEmail;

	[SerializeField]
	private GameObject EditEmail;

	[SerializeField]
	private InputField InputFieldOldEmail;

	[SerializeField]
	private InputField InputFieldNewEmail;

	[SerializeField]
	private InputField InputFieldEmailCode;

	[SerializeField]
	private Button ButtonEditEmail;

	[SerializeField]
	private Button ButtonDoEditPassword;

	[SerializeField]
	private GameObject EditPassword;

	[SerializeField]
	private InputField InputFieldOldPassword;

	[SerializeField]
	private InputField InputFieldNewPassword;

	[SerializeField]
	private InputField InputFieldPasswordCode;

	[SerializeField]
	private Button ButtonEditPassword;

	[SerializeField]
	private Button ButtonCloseEdit;

	[SerializeField]
	private Button ButtonFaceEdit;

	[SerializeField]
	private ScrollRect ScrollViewChangeFace;

	[SerializeField]
	private RectTransform FaceContent;

	[SerializeField]
	private GameObject CloneFaceClick;

	/// <summary>
	/// Holds the face entries instantiated by SetChangeFace, so that CleanChangeFace can destroy
	/// them before the list is rebuilt.
	/// </summary>
	[SerializeField]
	private List<GameObject> FaceClickList = new List<GameObject>();

	[SerializeField]
	private GameObject MusicSetting;

	[SerializeField]
	private Slider SliderBGM;

	[SerializeField]
	private Slider SliderSound;

	[SerializeField]
	private Button ButtonCloseMusic;

	[SerializeField]
	private GameObject Report;

	[SerializeField]
	private InputField InputFieldTitle;

	[SerializeField]
	private InputField InputFieldContent;

	[SerializeField]
	private Button ButtonSendReport;

	[SerializeField]
	private Button ButtonCloseReport;

	[SerializeField]
	private GameObject Binding;

	[SerializeField]
	private InputField InputFieldBindingEmail;

	[SerializeField]
	private InputField InputFieldBindingPassword;

	[SerializeField]
	private Button ButtonSendBinding;

	[SerializeField]
	private Button ButtonCloseBinding;

	[SerializeField]
	private Button ButtonClose;

	private Regex EmailRegex;

	private Regex PasswordRegex;

	/// <summary>
	/// Assigned in Awake. If another instance wakes later, it overwrites this reference.
	/// </summary>
	public static SettingPageEvent Instance = null;

	/// <summary>
	/// The login type last passed to SetSettingPage. The language buttons pass it back in to redraw
	/// the page with new localized texts.
	/// </summary>
	private LoginType SettingLoginType;

	private void Awake()
	{
		Instance = this;
		SetRegex();
		// Hides the template itself. Face entries are made as copies of it in SetChangeFace.
		CloneFaceClick.SetActive(false);
		// The sliders are set here, before Start adds their onValueChanged listeners. So this
		// initial assignment does not write back into the audio controller through those
		// listeners.
		SliderBGM.value = AudioController.Instance.BGMVolume;
		SliderSound.value = AudioController.Instance.SoundVolume;
	}

	private void Start()
	{
		AddEventListener();
		SetMusicVolume();
	}

	private void SetRegex()
	{
		EmailRegex = new Regex(string.Concat("^(?(\")(\".+?\"@)|(([0-9a-zA-Z]((\\.(?!\\.))|[-!#\\$%&'\\*\\+/=\\?\\^`\\{\\}\\|~\\w])*)(?<=[0-9a-zA-Z])@))", "(?(\\[)(\\[(\\d{1,3}\\.){3}\\d{1,3}\\])|(([0-9a-zA-Z][-\\w]*[0-9a-zA-Z]\\.)+[a-zA-Z]{2,6}))$"), RegexOptions.IgnoreCase);
		// Accepts one or more ASCII letters or digits only, so an empty string or any symbol or
		// space fails.
		PasswordRegex = new Regex("^[0-9a-zA-Z]+$");
	}

	/// <summary>
	/// Every element shares OnClick, which identifies the sender by GameObject. A new button needs
	/// both a registration here and a matching branch in OnClick. ImageFaceBack is an Image, yet it
	/// becomes clickable through the listener.
	/// </summary>
	private void AddEventListener()
	{
		EventTriggerListener.Get(ButtonFBBinding.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonMusic.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonBinding.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonModify.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonReport.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonTaiwan.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonAmerica.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ImageFaceBack.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonFaceEdit.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonEditName.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonDoEditEmail.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonEditEmail.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonDoEditPassword.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonEditPassword.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonCloseEdit.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonSendReport.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonCloseReport.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonCloseMusic.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonSendBinding.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonCloseBinding.gameObject).onClick += OnClick;
		EventTriggerListener.Get(ButtonClose.gameObject).onClick += OnClick;
	}

	private void SetMusicVolume()
	{
		// Each slider change is written straight into the audio controller. Nothing is saved here.
		SliderBGM.onValueChanged.AddListener(delegate
		{
			AudioController.Instance.BGMVolume = SliderBGM.value;
		});
		SliderSound.onValueChanged.AddListener(delegate
		{
			AudioController.Instance.SoundVolume = SliderSound.value;
		});
	}

	private void OnClick(GameObject Button)
	{
		// The click sound plays before any branch is matched, so it also plays for buttons that do
		// nothing.
		AudioController.Instance.PlaySound(SoundName.Button);
		if (Button.Equals(ButtonFBBinding.gameObject))
		{
			return;
		}
		if (Button.Equals(ButtonMusic.gameObject))
		{
			MusicSetting.SetActive(true);
			return;
		}
		if (Button.Equals(ButtonBinding.gameObject))
		{
			Binding.SetActive(true);
			return;
		}
		if (Button.Equals(ButtonModify.gameObject))
		{
			EditAccount.SetActive(true);
			return;
		}
		if (Button.Equals(ButtonReport.gameObject))
		{
			Report.SetActive(true);
			return;
		}
		// The language is stored first and then pushed to the localization service. After that,
		// SetSettingPage is rerun so that texts fetched by key pick up the new language.
		if (Button.Equals(ButtonTaiwan.gameObject))
		{
			PlayerPrefsManager.NowLanguage = "Taiwan";
			LocalizationService.Instance.Localization = PlayerPrefsManager.NowLanguage;
			SetSettingPage(SettingLoginType);
			return;
		}
		if (Button.Equals(ButtonAmerica.gameObject))
		{
			PlayerPrefsManager.NowLanguage = "English";
			LocalizationService.Instance.Localization = PlayerPrefsManager.NowLanguage;
			SetSettingPage(SettingLoginType);
			return;
		}
		// The face image and the edit button share one branch. Either of them flips the picker
		// between visible and hidden.
		if (Button.Equals(ImageFaceBack.gameObject) || Button.Equals(ButtonFaceEdit.gameObject))
		{
			if (!ScrollViewChangeFace.gameObject.activeSelf)
			{
				ScrollViewChangeFace.gameObject.SetActive(true);
			}
			else
			{
				ScrollViewChangeFace.gameObject.SetActive(false);
			}
			return;
		}
		if (Button.Equals(ButtonEditName.gameObject))
		{
			if (!IncorrectName())
			{
				ServerAPI.OnlineChangeName(ClientData.Instance.ClientAccount.SerialNum, InputFieldName.text);
			}
			return;
		}
		if (Button.Equals(ButtonDoEditEmail.gameObject))
		{
			// Only requests this step with the account serial and language. The new address and
			// code are sent later, by the ButtonEditEmail branch.
			ServerAPI.OnlineChangeEmail(MyLanguage(), ClientData.Instance.ClientAccount.SerialNum);
			return;
		}
		if (Button.Equals(ButtonEditEmail.gameObject))
		{
			if (!IncorrectEmail())
			{
				ServerAPI.OnlineChangeEmailVerify(MyLanguage(), ClientData.Instance.ClientAccount.SerialNum, InputFieldEmailCode.text, InputFieldNewEmail.text);
			}
			return;
		}
		if (Button.Equals(ButtonDoEditPassword.gameObject))
		{
			ServerAPI.OnlineChangePassword(MyLanguage(), ClientData.Instance.ClientAccount.SerialNum);
			return;
		}
		if (Button.Equals(ButtonEditPassword.gameObject))
		{
			if (!IncorrectPassword())
			{
				ServerAPI.OnlineChangePasswordVerify(MyLanguage(), ClientData.Instance.ClientAccount.SerialNum, InputFieldPasswordCode.text, InputFieldNewPassword.text);
			}
			return;
		}
		// ChangeEditEmailState and ChangeEditPasswordState act only while EditAccount is active.
		// They must therefore run before EditAccount is hidden on the last line, or their panels
		// would keep their open state.
		if (Button.Equals(ButtonCloseEdit.gameObject))
		{
			ScrollViewChangeFace.gameObject.SetActive(false);
			InputFieldName.text = string.Empty;
			ChangeEditEmailState(false);
			InputFieldOldEmail.text = string.Empty;
			InputFieldNewEmail.text = string.Empty;
			InputFieldEmailCode.text = string.Empty;
			ChangeEditPasswordState(false);
			InputFieldOldPassword.text = string.Empty;
			InputFieldNewPassword.text = string.Empty;
			InputFieldPasswordCode.text = string.Empty;
			EditAccount.SetActive(false);
			return;
		}
		if (Button.Equals(ButtonCloseMusic.gameObject))
		{
			MusicSetting.SetActive(false);
			return;
		}
		if (Button.Equals(ButtonSendReport.gameObject))
		{
			// Both title and content must be non-empty. Otherwise nothing is sent, no tip is shown
			// and the panel stays open.
			if (!string.IsNullOrEmpty(InputFieldTitle.text) && !string.IsNullOrEmpty(InputFieldContent.text))
			{
				ServerAPI.SendGameSupportMail(ClientData.Instance.ClientAccount.Email, InputFieldTitle.text, InputFieldContent.text);
			}
			return;
		}
		if (Button.Equals(ButtonCloseReport.gameObject))
		{
			Report.SetActive(false);
			return;
		}
		if (Button.Equals(ButtonSendBinding.gameObject))
		{
			// The && stops at the first failing check, so at most one tip appears. On success, the
			// panel closes as soon as the request is issued.
			if (!IncorrectBindingEmail() && !IncorrectBindingPassword())
			{
				ServerAPI.OnlineGuestBindPassword(ClientData.Instance.ClientAccount.SerialNum, InputFieldBindingEmail.text, InputFieldBindingPassword.text);
				Binding.SetActive(false);
			}
			return;
		}
		if (Button.Equals(ButtonCloseBinding.gameObject))
		{
			Binding.SetActive(false);
			return;
		}
		if (Button.Equals(ButtonClose.gameObject))
		{
			// ClosePage is a coroutine, so it runs on this MonoBehaviour.
			StartCoroutine(MainPageManagerScript.ClosePage());
			return;
		}
	}

	/// <summary>
	/// Returns true and shows a tip at the first failed check, in this order: unchanged name, empty
	/// name, banned words. If the stored name is already empty and the field is empty, the
	/// unchanged-name tip is the one shown.
	/// </summary>
	private bool IncorrectName()
	{
		if (ClientData.Instance.ClientAccount.Name == InputFieldName.text)
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900014"), "OK", null);
			return true;
		}
		if (string.IsNullOrEmpty(InputFieldName.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900015"), "OK", null);
			return true;
		}
		if (BanWords.HasBanWords(InputFieldName.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900016"), "OK", null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The old address must equal the stored email exactly, with an ordinary case-sensitive string
	/// comparison. The new address must then match EmailRegex, and the code must be non-empty. Only
	/// the first failure is reported.
	/// </summary>
	private bool IncorrectEmail()
	{
		if (ClientData.Instance.ClientAccount.Email != InputFieldOldEmail.text)
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900018"), "OK", null);
			return true;
		}
		if (!EmailRegex.IsMatch(InputFieldNewEmail.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900017"), "OK", null);
			return true;
		}
		if (string.IsNullOrEmpty(InputFieldEmailCode.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900021"), "OK", null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// The old password is checked against the password held in client data. The new one must match
	/// PasswordRegex, and the code must be non-empty.
	/// </summary>
	private bool IncorrectPassword()
	{
		if (ClientData.Instance.ClientAccount.Password != InputFieldOldPassword.text)
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900019"), "OK", null);
			return true;
		}
		if (!PasswordRegex.IsMatch(InputFieldNewPassword.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900020"), "OK", null);
			return true;
		}
		if (string.IsNullOrEmpty(InputFieldPasswordCode.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900021"), "OK", null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Any stored language other than "Taiwan" maps to English.
	/// </summary>
	private LanguageType MyLanguage()
	{
		LanguageType result = LanguageType.English;
		if (PlayerPrefsManager.NowLanguage == "Taiwan")
		{
			result = LanguageType.Taiwan;
		}
		else
		{
			result = LanguageType.English;
		}
		return result;
	}

	/// <summary>
	/// Creates one entry for each owned face whose count is above zero, so a face with count 0 gets
	/// no entry. Each entry is placed under FaceContent by EditFace.SetFace, and the entries follow
	/// the dictionary's enumeration order.
	/// </summary>
	private void SetChangeFace()
	{
		GameObject clone = null;
		EditFace editFace = null;
		foreach (KeyValuePair<string, uint> keyValuePair in ClientData.Instance.ClientAccount.FaceTypeOwned)
		{
			if (keyValuePair.Value > 0)
			{
				clone = Instantiate(CloneFaceClick);
				FaceClickList.Add(clone);
				editFace = clone.GetComponent<EditFace>();
				editFace.SetFace(keyValuePair.Key, FaceContent);
			}
		}
	}

	/// <summary>
	/// Destroy removes each object at the end of the frame, but the list is cleared at once, so
	/// SetChangeFace starts from an empty list.
	/// </summary>
	private void CleanChangeFace()
	{
		if (FaceClickList.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < FaceClickList.Count; i++)
		{
			Destroy(FaceClickList[i]);
		}
		FaceClickList.Clear();
	}

	/// <summary>
	/// Texts that are read by localization key are refreshed on every call, which is why the
	/// language branches call this method again.
	/// </summary>
	public void SetSettingPage(LoginType logintype)
	{
		ClientData instance = ClientData.Instance;
		SetUsualUseUI.SetFace(ImageFace, instance.ClientAccount.FaceType);
		SetUsualUseUI.SetFace(ImageFaceUp, instance.ClientAccount.FaceType);
		TextID.text = "ID : " + instance.ClientAccount.SerialNum;
		TextName.text = LocalizationService.Instance.GetTextByKey("100008") + " : " + instance.ClientAccount.Name;
		TextEmail.text = "Email : " + instance.ClientAccount.Email;
		// The old entries are cleared before the new ones are built. Without this step, each
		// redraw (for example, a language switch) would add duplicate faces.
		CleanChangeFace();
		SetChangeFace();
		// Password accounts get Report but no Binding. Guest accounts get Binding and lose Report
		// and both edit entry buttons. FB only sets the state text, leaving the buttons as they
		// were. Any other value changes neither the text nor the buttons.
		switch (logintype)
		{
		case LoginType.Password:
			TextAccountState.text = LocalizationService.Instance.GetTextByKey("100059");
			ButtonBinding.gameObject.SetActive(false);
			ButtonReport.gameObject.SetActive(true);
			break;
		case LoginType.Guess:
			TextAccountState.text = LocalizationService.Instance.GetTextByKey("100060");
			ButtonBinding.gameObject.SetActive(true);
			ButtonReport.gameObject.SetActive(false);
			ButtonDoEditEmail.gameObject.SetActive(false);
			ButtonDoEditPassword.gameObject.SetActive(false);
			break;
		case LoginType.FB:
			TextAccountState.text = LocalizationService.Instance.GetTextByKey("100061");
			break;
		}
		SettingLoginType = logintype;
	}

	/// <summary>
	/// Swaps the entry button with its edit panel: true shows the panel and hides the button. When
	/// EditAccount is inactive, it does nothing.
	/// </summary>
	public void ChangeEditEmailState(bool isopen)
	{
		if (EditAccount.activeSelf)
		{
			ButtonDoEditEmail.gameObject.SetActive(!isopen);
			EditEmail.SetActive(isopen);
		}
	}

	public void ChangeEditPasswordState(bool isopen)
	{
		if (EditAccount.activeSelf)
		{
			ButtonDoEditPassword.gameObject.SetActive(!isopen);
			EditPassword.SetActive(isopen);
		}
	}

	/// <summary>
	/// Moves the UI into the same layout as a password account: binding is hidden, the edit buttons
	/// are shown and the state text uses the password-account key. It also clears the binding
	/// fields and calls PlayerPrefsManager.DeleteGuess.
	/// </summary>
	public void BindingFinish()
	{
		ButtonBinding.gameObject.SetActive(false);
		ButtonDoEditEmail.gameObject.SetActive(true);
		ButtonDoEditPassword.gameObject.SetActive(true);
		InputFieldBindingEmail.text = string.Empty;
		InputFieldBindingPassword.text = string.Empty;
		TextAccountState.text = LocalizationService.Instance.GetTextByKey("100059");
		PlayerPrefsManager.DeleteGuess();
	}

	/// <summary>
	/// Returns true with the invalid-format tip when the binding email fails EmailRegex.
	/// </summary>
	private bool IncorrectBindingEmail()
	{
		if (!EmailRegex.IsMatch(InputFieldBindingEmail.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900017"), "OK", null);
			return true;
		}
		if (string.IsNullOrEmpty(InputFieldBindingEmail.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900021"), "OK", null);
			return true;
		}
		return false;
	}

	/// <summary>
	/// Returns true with the password-format tip when the binding password fails PasswordRegex.
	/// </summary>
	private bool IncorrectBindingPassword()
	{
		if (!PasswordRegex.IsMatch(InputFieldBindingPassword.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900020"), "OK", null);
			return true;
		}
		if (string.IsNullOrEmpty(InputFieldBindingPassword.text))
		{
			SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900021"), "OK", null);
			return true;
		}
		return false;
	}
}
