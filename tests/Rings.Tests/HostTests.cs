using System;
using Rings.Audio;
using RingsHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Rings.Tests
{
	/// <summary>Each job from the start, through the start program's scenes and the game server stand-in.</summary>
	public class HostTests
	{
		/// <summary>
		/// The dump lists objects by name, followed by their quoted text, bracketed input or audio
		/// state, for example TextCoin "500". Assertions search it as plain text.
		/// </summary>
		internal static string Screen { get { return TestEngine.Screen(); } }

		/// <summary>
		/// Waits until the object exists before clicking it. Afterwards it runs two frames so that
		/// whatever the click started has moved on before the next step.
		/// </summary>
		internal static void Click(string pName)
		{
			TestEngine.Until(() => Program.Find(pName) != null);
			Engine.Click(Program.Find(pName));
			Engine.Frames(2);
		}

		/// <summary>
		/// Does not wait or run frames. Call it only after a Click or Shows has brought the form
		/// up.
		/// </summary>
		internal static void Type(string pName, string pText) { Program.Find(pName).GetComponent<InputField>().text = pText; }

		internal static void Shows(string pText) { TestEngine.Until(() => Screen.Contains(pText), () => Screen); }

		/// <summary>
		/// LoadScene only marks the scene as pending, so frames have to run before the Start scene
		/// is built. Waiting for the server connection ensures that login requests have a server to
		/// answer them.
		/// </summary>
		internal static void StartGame()
		{
			TestEngine.Reset();
			SceneManager.LoadScene("Start");
			Engine.Frames(3);
			TestEngine.Until(ServerAPI.IsServerConnected);
		}

		internal static void LoginToMap(string pEmail = "sailor@example.com", string pPassword = "sail123")
		{
			StartGame();
			Click("ButtonPressStart");
			Click("ButtonUserLogin");
			Type("InputFieldEmail", pEmail);
			Type("InputFieldPassword", pPassword);
			Click("ButtonLogin");
			TestEngine.Until(() => SceneManager.GetActiveScene().name == "Openning");
			Click("ButtonSkip");
			Shows("TextCoin \"");
			Click("ButtonBack");
		}

		[Fact]
		public void StartScreen()
		{
			// LANG must be set before StartGame because the language is read when the game starts.
			// The stub maps zh_TW to ChineseTraditional, which the game saves as "Taiwan". The old
			// value is restored afterwards so later tests see the normal setting.
			string lang = Environment.GetEnvironmentVariable("LANG");
			Environment.SetEnvironmentVariable("LANG", "zh_TW.UTF-8");
			StartGame();
			Environment.SetEnvironmentVariable("LANG", lang);
			Assert.Equal("Taiwan", PlayerPrefsManager.NowLanguage);
			Shows("AudioController (playing Start)");
			Click("ButtonAboutGame");
			Shows("AboutGame");
			Click("ImageCloseAbout2");
			Assert.Null(Program.Find("AboutGame"));
			Click("ButtonPressStart");
			Assert.DoesNotContain("ButtonPressStart", Screen);
			Click("ButtonFBLogin");
			Shows("TextTipsContent \"目前無法使用 Facebook 登入。\\n請使用其他登入方式。\"");

			// LANG has been restored by this point, so after a reload the game must take the
			// language from the saved preference instead of reading LANG again.
			SceneManager.LoadScene("Start");
			Engine.Frames(3);
			Assert.Equal("Taiwan", PlayerPrefsManager.NowLanguage);
		}

		[Fact]
		public void PasswordLogin()
		{
			StartGame();
			Click("ButtonPressStart");
			Click("ButtonUserLogin");
			// Clicking login with both fields empty raises no tip at all.
			Click("ButtonLogin");
			Assert.DoesNotContain("SystemTips", Screen);
			// Each attempt breaks one rule: the email has no domain ending, "sail1" has only five
			// characters, "sail-12" contains a hyphen, and "sail124" passes the local checks but
			// is refused by the server. That failure is shown under its message key.
			Type("InputFieldEmail", "sailor@example");
			Type("InputFieldPassword", "sail123");
			Click("ButtonLogin");
			Shows("Please enter a valid email.");
			Click("ButtonOK");
			Type("InputFieldEmail", "sailor@example.com");
			Type("InputFieldPassword", "sail1");
			Click("ButtonLogin");
			Shows("The password must be 6 to 10 letters or digits.");
			Click("ButtonOK");
			Type("InputFieldPassword", "sail-12");
			Click("ButtonLogin");
			Shows("The password must be 6 to 10 letters or digits.");
			Click("ButtonOK");
			Type("InputFieldPassword", "sail124");
			Click("ButtonLogin");
			Shows("PasswordLoginPasswordFailed");
			Click("ButtonOK");
			Type("InputFieldPassword", "sail123");
			Click("ButtonLogin");
			Shows("TextSubtitle \"Long ago, the seas were calm.\"");
			// The opening subtitles are timed. After 14 seconds the second line is showing, and 9
			// seconds later the game has moved on to Map.
			Engine.Advance(14);
			Shows("TextSubtitle \"From island to island,\\nhe gathered the rings.\"");
			Engine.Advance(9);
			Assert.Equal("Map", SceneManager.GetActiveScene().name);

			SceneManager.LoadScene("Start");
			Engine.Frames(3);
			Click("ButtonPressStart");
			Click("ButtonUserLogin");
			// The email from the successful login is remembered and filled in again on the next
			// visit.
			Shows("InputFieldEmail [sailor@example.com]");
		}

		[Fact]
		public void GuestLogin()
		{
			StartGame();
			Click("ButtonPressStart");
			// Without a saved guest registration, the game goes to character selection. With the
			// guest flag and number 2 saved, it skips to the opening and logs in as account 2.
			Click("ButtonGuestLogin");
			Shows("CharacterSelection");
			Assert.DoesNotContain("ImageLogo", Screen);

			PlayerPrefsManager.IsRegisterGuess = true;
			PlayerPrefsManager.RegisterGuessNum = 2;
			SceneManager.LoadScene("Start");
			Engine.Frames(3);
			Click("ButtonPressStart");
			Click("ButtonGuestLogin");
			TestEngine.Until(() => SceneManager.GetActiveScene().name == "Openning");
			Assert.Equal(2ul, ClientData.Instance.ClientAccount.SerialNum);
		}

		[Fact]
		public void Lobby()
		{
			LoginToMap();
			Shows("TextName \"Sailor\"");
			Assert.Contains("TextCoin \"500\"", Screen);
			Assert.Contains("TextLifePoint \"3\"", Screen);
			Assert.Contains("ProgressBarExp <0.30>", Screen);
			Assert.Contains("ImageHaveAward", Screen);
			Assert.Contains("AudioController (playing Lobby)", Screen);
			Text timer = Program.Find("TextLifeTimer").GetComponent<Text>();
			// Settle lets the timer reach a steady state first, so any change after two simulated
			// seconds must come from the countdown itself.
			TestEngine.Settle();
			string shown = timer.text;
			Engine.Advance(2);
			Assert.NotEqual(shown, timer.text);
			// A refresh without a new account package (as after an exchange) keeps one countdown going on.
			LobbyPageEvent.Instance.SetPlayerState();
			// Over eight steps of a quarter second, the text may never compare as larger than
			// before. This ordinal comparison only holds while both strings share the same layout.
			for (int i = 0; i < 8; i++, shown = timer.text)
			{
				Engine.Advance(0.25f);
				Assert.True(string.CompareOrdinal(timer.text, shown) <= 0, shown + " then " + timer.text);
			}
			// After the name is cleared, advancing a minute must bring it back from the server,
			// which shows that the account data is fetched again on a timer.
			ClientData.Instance.ClientAccount.Name = "";
			Engine.Advance(60);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Name == "Sailor");

			// Each entry pairs a button name suffix with the page it opens. AddLife and AddCoin
			// both open the store. Each page must be gone after it is closed.
			foreach (string page in new[] { "Daily:DailyRewardPage", "Store:StorePage", "Treasure:TreasurePage", "Friend:FriendPage", "Setting:SettingPage", "AddLife:StorePage", "AddCoin:StorePage" })
			{
				string[] parts = page.Split(':');
				Click("Button" + parts[0]);
				Shows(parts[1]);
				Engine.Advance(0.3f);
				Click("ImageInvisibleBack");
				Engine.Advance(0.3f);
				Assert.Null(Program.Find(parts[1]));
			}
		}

		[Fact]
		public void Package()
		{
			LoginToMap();
			Click("ButtonPackage");
			Engine.Advance(0.3f);
			// The owned counts of 1 and 2 come from the account's skill card box. The card info
			// panel opened from the package offers no use button.
			Shows("ImageIcon (AddRings)\n        TextOwn \"1\"");
			Assert.Contains("ImageIcon (StopMotion)\n        TextOwn \"2\"", Screen);
			Click("ButtonSkillCard");
			Shows("TextName \"Stop Motion\"");
			Assert.DoesNotContain("ButtonUseRect", Screen);
			Click("ButtonCloseRect");
			Assert.True(Program.Find("SkillCardInfo(Clone)") == null, Screen);
			Click("ButtonClose");
			Engine.Advance(0.5f);
			Assert.Null(Program.Find("PackagePage"));

			// Hidden while its cards are still being built: the loading overlay goes too.
			Click("ButtonPackage");
			Engine.Advance(0.3f);
			PackagePage.Instance.RunSetPakeage(ClientData.Instance.ClientAccount.SkillCardBox);
			Program.Find("PackagePage").SetActive(false);
			Engine.Frames(1);
			Assert.DoesNotContain("Loading", Screen);
		}

		[Fact]
		public void SettingsPage()
		{
			LoginToMap();
			Click("ButtonSetting");
			Engine.Advance(0.3f);
			Shows("TextAccountState \"Password account\"");
			Assert.Contains("TextID \"ID : 1\"", Screen);
			Assert.Contains("TextEmail \"Email : sailor@example.com\"", Screen);
			Assert.DoesNotContain("ButtonBinding", Screen);
			// Switching the language relabels fields that are already on screen.
			Click("ButtonTaiwan");
			Shows("TextName \"名稱 : Sailor\"");
			Click("ButtonAmerica");
			Shows("TextName \"Name : Sailor\"");

			// Name edits are checked in this order: an empty name, the current name, a name
			// containing a banned word (matched inside "Shitty"), and finally a valid new name.
			Click("ButtonModify");
			Click("ButtonEditName");
			Shows("Please enter a name.");
			Click("ButtonOK");
			Type("InputFieldName", "Sailor");
			Click("ButtonEditName");
			Shows("That is already your name.");
			Click("ButtonOK");
			Type("InputFieldName", "Shitty");
			Click("ButtonEditName");
			Shows("That is not allowed.");
			Click("ButtonOK");
			Type("InputFieldName", "Captain");
			Click("ButtonEditName");
			Shows("TextName \"Captain\"");

			Click("ButtonFaceEdit");
			Click("ButtonChooseFace#2");
			Shows("ImageFaceUp (Mr_Poop)");
			Assert.DoesNotContain("ScrollViewChangeFace", Screen);
			Click("ButtonCloseEdit");

			Click("ButtonMusic");
			// Setting the slider raises onValueChanged, which must pass the new volume to both the
			// audio controller and the saved preferences.
			Program.Find("SliderBGM").GetComponent<Slider>().value = 0.4f;
			Assert.Equal(0.4f, AudioController.Instance.BGMVolume);
			Assert.Equal(0.4f, PlayerPrefsManager.BGMVolume);
			Click("ButtonCloseMusic");

			Click("ButtonReport");
			Type("InputFieldTitle", "Help");
			Type("InputFieldContent", "Lost at sea.");
			Click("ButtonSendReport");
			Shows("Your report has been sent.");
			Click("ButtonOK");
			Click("ButtonCloseReport");
			Click("ButtonClose");
			Engine.Advance(0.5f);
			Assert.Null(Program.Find("SettingPage"));
		}

		[Fact]
		public void EmailAndPasswordChange()
		{
			LoginToMap();
			Click("ButtonSetting");
			Click("ButtonModify");
			Click("ButtonDoEditEmail");
			Shows("InputFieldOldEmail");
			Type("InputFieldOldEmail", "other@example.com");
			Click("ButtonEditEmail");
			Shows("The old email is wrong.");
			Click("ButtonOK");
			Type("InputFieldOldEmail", "sailor@example.com");
			Type("InputFieldNewEmail", "captain@example");
			Click("ButtonEditEmail");
			Shows("The email is not valid.");
			Click("ButtonOK");
			Type("InputFieldNewEmail", "captain@example.com");
			Click("ButtonEditEmail");
			Shows("Please fill in every field.");
			Click("ButtonOK");
			Type("InputFieldEmailCode", "000000");
			Click("ButtonEditEmail");
			Shows("OnlineChangeEmailVerifyError");
			Click("ButtonOK");
			string line = TestEngine.ServerLog.FindLast(l => l.Contains("email change"));
			Type("InputFieldEmailCode", line.Substring(line.Length - 6));
			Click("ButtonEditEmail");
			Shows("TextEmail \"Email : captain@example.com\"");
			Assert.DoesNotContain("InputFieldEmailCode", Screen);

			Click("ButtonDoEditPassword");
			Shows("InputFieldOldPassword");
			Type("InputFieldOldPassword", "sail123");
			// "new-pass" is rejected for its hyphen. "newpass1" is accepted once the code from the
			// server log is entered.
			Type("InputFieldNewPassword", "new-pass");
			Click("ButtonEditPassword");
			Shows("The password may hold letters and digits only.");
			Click("ButtonOK");
			Type("InputFieldNewPassword", "newpass1");
			line = TestEngine.ServerLog.FindLast(l => l.Contains("password change"));
			Type("InputFieldPasswordCode", line.Substring(line.Length - 6));
			Click("ButtonEditPassword");
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Password == "newpass1");
			Assert.Equal("newpass1", TestEngine.Server.Account(1).Password);
		}

		[Fact]
		public void GuestBinding()
		{
			StartGame();
			// The guest flags are set after StartGame but before the guest login, so that this
			// login goes straight in as account 2.
			PlayerPrefsManager.IsRegisterGuess = true;
			PlayerPrefsManager.RegisterGuessNum = 2;
			Click("ButtonPressStart");
			Click("ButtonGuestLogin");
			TestEngine.Until(() => SceneManager.GetActiveScene().name == "Openning");
			Click("ButtonSkip");
			Click("ButtonBack");
			Click("ButtonSetting");
			Shows("TextAccountState \"Guest account\"");
			Assert.DoesNotContain("ButtonReport", Screen);
			Click("ButtonBinding");
			Type("InputFieldBindingEmail", "guest@example.com");
			Type("InputFieldBindingPassword", "guest12");
			Click("ButtonSendBinding");
			Shows("TextAccountState \"Password account\"");
			// Binding turns the guest into a password account on the server, and it also clears
			// the saved guest flag.
			Assert.Equal("guest@example.com", TestEngine.Server.Account(2).Email);
			Assert.False(PlayerPrefsManager.IsRegisterGuess);
		}

		[Fact]
		public void BackKeyAsksToQuit()
		{
			StartGame();
			// Escape opens a quit confirmation. Cancel closes it, and OK quits, which the stub
			// records in isQuitting.
			Engine.PressKey(KeyCode.Escape);
			Engine.Frames(2);
			Shows("Quit the game?");
			Click("ButtonCancel");
			Assert.DoesNotContain("SystemTips", Screen);
			Engine.PressKey(KeyCode.Escape);
			Engine.Frames(2);
			Click("ButtonOK");
			Assert.True(Application.isQuitting);
		}

		[Fact]
		public void ExampleTipsKeys()
		{
			StartGame();
			// Q shows a tip with OK only, R shows a tip with a Cancel button labelled "Nope", L
			// shows the loading overlay, and K hides it.
			Engine.PressKey(KeyCode.Q);
			Engine.Frames(2);
			Shows("TextTipsContent \"MessageC\"");
			Assert.DoesNotContain("ButtonCancel", Screen);
			Click("ButtonOK");
			Engine.PressKey(KeyCode.R);
			Engine.Frames(2);
			Shows("ButtonCancel \"Nope\"");
			Click("ButtonCancel");
			Engine.PressKey(KeyCode.L);
			Engine.Frames(2);
			Shows("TextLoading");
			Engine.PressKey(KeyCode.K);
			Engine.Frames(2);
			Assert.DoesNotContain("TextLoading", Screen);
		}
	}
}
