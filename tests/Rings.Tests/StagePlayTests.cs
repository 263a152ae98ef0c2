using System.Collections.Generic;
using EvtaRio.Library;
using GameDataEditor;
using GDEDataType;
using Rings.Game;
using Rings.Map;
using Rings.UI;
using RingsHost;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static Rings.Tests.HostTests;

namespace Rings.Tests
{
	/// <summary>The country select of the Map scene, and the parts made for the stage-play scene, called as that scene would.</summary>
	public class StagePlayTests
	{
		[Fact]
		public void UIManagerLoadsOncePerLiveUI()
		{
			// After Reset, the canvas and the localization service are made by hand for UIManager
			// to find.
			TestEngine.Reset();
			new GameObject("Canvas");
			new GameObject("Localization").AddComponent<ZaldeTra.Localization.LocalizationService>();
			UIManager.FindCanvas();
			BaseUI first = UIManager.GetUI(CountryUI.PREFAB_NAME);
			UIManager.HideUI(first);
			// Hiding does not drop the instance; the same object comes back active.
			Assert.Same(first, UIManager.GetUI(CountryUI.PREFAB_NAME));
			Assert.True(first.gameObject.activeSelf);
			Object.Destroy(first.gameObject);
			// Once the destroy has taken effect, the cached entry is dead and a new instance is
			// loaded.
			Engine.Frame();
			BaseUI second = UIManager.GetUI(CountryUI.PREFAB_NAME);
			Assert.NotSame(first, second);
			Assert.True(second != null);
		}

		[Fact]
		public void CountrySelectPagesEnterAndBack()
		{
			TestEngine.Connect();
			int entered = -1;
			SceneManager.LoadScene("Map");
			Engine.Frames(2);
			EventCenter.AddListener(1, data => entered = ((EnterCountryEventData)data).PageIndex);
			Shows("HorizontalScrollPrefab(Clone) <page 1>");
			Assert.Contains("Map (Taiwan)\n          Title \"Taiwan\"", Screen);
			Assert.Contains("Map (California)\n          Title \"California\"", Screen);
			Assert.Contains("AudioController (playing MapChoose)", Screen);
			// The page is set directly instead of by a swipe. Enter must report that page and
			// close the UI.
			Program.Find("HorizontalScrollPrefab(Clone)").GetComponent<HorizontalScrollSnap>().CurrentPage = 1;
			Click("ButtonEnter");
			Assert.Equal(1, entered);
			Assert.Null(Program.Find("CountryUI"));

			CountryUI countryUI = (CountryUI)UIManager.GetUI(CountryUI.PREFAB_NAME);
			countryUI.Display(new List<GDEStateData> { new GDEStateData(GDEItemKeys.State_Taiwan) });
			Engine.Frames(3);
			// Shown again after an enter, the scroll starts on screen 2; after Back it starts on
			// screen 1.
			Assert.Equal(2, Program.Find("HorizontalScrollPrefab(Clone)").GetComponent<HorizontalScrollSnap>().StartingScreen);
			Click("ButtonBack");
			Assert.Null(Program.Find("CountryUI"));
			UIManager.GetUI(CountryUI.PREFAB_NAME);
			countryUI.Display(new List<GDEStateData> { new GDEStateData(GDEItemKeys.State_Taiwan) });
			Engine.Frames(3);
			Assert.Equal(1, Program.Find("HorizontalScrollPrefab(Clone)").GetComponent<HorizontalScrollSnap>().StartingScreen);
		}

		[Fact]
		public void ActionPointCheckerRefusesOnlyUnpassedStagesAtZero()
		{
			TestEngine.Connect();
			// At zero points a passed stage is still allowed with no tip, while an unpassed stage
			// is refused with the tip.
			ClientData.Instance.ClientAccount.ActionPoint = 0;
			ClientData.Instance.ClientAccount.StagePassStatus = 1;
			Assert.True(ActionPointChecker.IsEnough());
			Assert.DoesNotContain("SystemTips", Screen);
			ClientData.Instance.ClientAccount.StagePassStatus = 0;
			Assert.False(ActionPointChecker.IsEnough());
			Shows("TextTipsTitle \"Not enough action points\"");
			Assert.Contains("TextTipsContent \"Wait for an action point, or play a stage you have passed.\"", Screen);
		}

		/// <summary>
		/// The root stays inactive while the fields are set, so the component's Awake does not run
		/// against unset fields.
		/// </summary>
		private static T Result<T>(params string[] pPanels) where T : Component
		{
			GameObject root = new GameObject(typeof(T).Name);
			root.SetActive(false);
			T result = root.AddComponent<T>();
			foreach (string name in pPanels)
			{
				GameObject panel = new GameObject(name);
				panel.transform.SetParent(root.transform, false);
				// Fields named Success-something, but not Success itself, are Text; the rest are
				// transforms.
				object value = name.StartsWith("Success") && name != "Success" ? (object)panel.AddComponent<Text>() : panel.transform;
				Scenes.Set(result, name, value);
			}
			return result;
		}

		[Fact]
		public void ResultPanelsShowSuccessOrFail()
		{
			TestEngine.Connect();
			GameResult game = Result<GameResult>("Success", "SuccessExp", "SuccessLifeBuff", "Fail");
			game.gameObject.SetActive(true);
			game.Display(true);
			Assert.True(TestEngine.Field<RectTransform>(game, "Success").gameObject.activeSelf);
			Assert.False(TestEngine.Field<RectTransform>(game, "Fail").gameObject.activeSelf);
			// The experience line stays hidden until SetSuccessExp fills it.
			Assert.False(TestEngine.Field<Text>(game, "SuccessExp").gameObject.activeSelf);
			game.SetSuccessExp(20);
			Assert.Equal("+ 20 EXP", TestEngine.Field<Text>(game, "SuccessExp").text);
			game.Display(false);
			Assert.True(TestEngine.Field<RectTransform>(game, "Fail").gameObject.activeSelf);
			Assert.False(TestEngine.Field<RectTransform>(game, "Success").gameObject.activeSelf);

			GainResult gain = Result<GainResult>("Success", "SuccessMessage", "Fail");
			// GainResult is never activated, so Display is checked on an inactive object.
			gain.Display(false);
			Assert.True(TestEngine.Field<RectTransform>(gain, "Fail").gameObject.activeSelf);
			Assert.False(TestEngine.Field<RectTransform>(gain, "Success").gameObject.activeSelf);
		}

		[Fact]
		public void SkillCardUseInGamePlay()
		{
			SceneManager.RegisterScene("GamePlay", Scenes.BuildMap);
			TestEngine.Connect("sailor@example.com", "sail123");
			float seconds = 0;
			SceneManager.LoadScene("GamePlay");
			Engine.Frames(2);
			// The stop-motion event carries the seconds the card stops motion for; 3 is expected
			// here.
			EventCenter.AddListener((int)EventId.STOP_MOTION, data => seconds = ((StopMotionEventData)data).Seconds);
			Click("ButtonPackage");
			Shows("ImageIcon (StopMotion)\n        TextOwn \"2\"");
			Click("ButtonSkillCard");
			Shows("ButtonUseRect");
			Engine.Click(Program.Find("ButtonUseRect"));
			Assert.Equal(3, seconds);
			// No game time passes, so the package is still open when the reply rebuilds it.
			TestEngine.Until(() => Screen.Contains("ImageIcon (StopMotion)\n        TextOwn \"1\""), () => Screen, 0f);
			// The server's count drops from 2 to 1.
			Assert.Equal(1u, TestEngine.Server.Account(1).SkillCardBox["StopMotion"]);
		}
	}
}
