/*
 * Checks library pieces on their own: the event center, the display switcher, the banned-word
 * filter, the preference defaults, volume clamping and config lookups. xUnit creates a new
 * instance for each test, so the constructor's TestEngine.Reset runs before every one of them.
 */
using System;
using EvtaRio.Library;
using GameDataHelper;
using Rings.Audio;
using Rings.Data;
using UnityEngine;
using Xunit;

namespace Rings.Tests
{
	public class LibraryTests
	{
		public LibraryTests() { TestEngine.Reset(); }

		[Fact]
		public void EventCenterNotifiesEachListenerOnceUntilRemovedOrCleared()
		{
			int calls = 0;
			Action<EventData> listener = data => calls++;
			// Adding the same listener twice still gives only one call per notify. Removing it, or
			// clearing the event center, stops the calls.
			EventCenter.AddListener(42, listener);
			EventCenter.AddListener(42, listener);
			EventCenter.Notify(42);
			Assert.Equal(1, calls);
			EventCenter.RemoveListener(42, listener);
			EventCenter.Notify(42);
			Assert.Equal(1, calls);
			EventCenter.AddListener(42, listener);
			EventCenter.Clear();
			EventCenter.Notify(42);
			Assert.Equal(1, calls);
		}

		[Fact]
		public void DeactivateMismatchKeepsSharedObjects()
		{
			GameObject shared = new GameObject("Shared"), oldOnly = new GameObject("Old"), newOnly = new GameObject("New");
			GameObject holder = new GameObject("Display");
			holder.SetActive(false);
			DisplayController controller = holder.AddComponent<DisplayController>();
			// Key 1's object list contains a null entry, so the switch has to get past an empty
			// slot.
			RingsHost.Scenes.Set(controller, "Handlers", new[] {
				new DisplayController.DisplayHandler { Key = 1, DisplayObjects = new[] { shared, null, oldOnly } },
				new DisplayController.DisplayHandler { Key = 2, DisplayObjects = new[] { shared, newOnly } } });
			holder.SetActive(true);
			// Switching from key 1 to key 2 turns off only the objects used by key 1 alone. An
			// object shared by both stays active.
			controller.DeactivateMismatch(1, 2);
			Assert.True(shared.activeSelf);
			Assert.False(oldOnly.activeSelf);
			Assert.True(newOnly.activeSelf);
		}

		[Fact]
		public void BanWordsMatchInAnyCaseAndInsideWords()
		{
			// Matches ignore case and are found inside longer words, as "shitake" and "Idiotic"
			// show.
			Assert.True(BanWords.HasBanWords("shitake"));
			Assert.True(BanWords.HasBanWords("Mr Idiotic"));
			Assert.True(BanWords.HasBanWords("他媽的"));
			Assert.False(BanWords.HasBanWords("Sailor"));
		}

		[Fact]
		public void PlayerPrefsDefaultsAreWrittenOnFirstRead()
		{
			// The key is absent before the first read. Reading NowLanguage through the manager
			// stores its default, "None".
			Assert.False(PlayerPrefs.HasKey("NowLanguage"));
			Assert.Equal("None", PlayerPrefsManager.NowLanguage);
			Assert.True(PlayerPrefs.HasKey("NowLanguage"));
			Assert.Equal(1f, PlayerPrefsManager.BGMVolume);
			Assert.Equal(1f, PlayerPrefs.GetFloat("BGMVolume"));
			Assert.False(PlayerPrefsManager.IsRegisterGuess);
			Assert.Equal(0, PlayerPrefs.GetInt("IsRegisterGuess"));
		}

		[Fact]
		public void AudioVolumeIsClampedAndSaved()
		{
			// 1.5 is clamped to 1 and -0.5 to 0, and each clamped value is what gets saved.
			AudioController.Instance.BGMVolume = 1.5f;
			AudioController.Instance.SoundVolume = -0.5f;
			Assert.Equal(1f, AudioController.Instance.BGMVolume);
			Assert.Equal(0f, PlayerPrefsManager.SoundVolume);
			AudioController.Instance.SoundVolume = 0.25f;
			Assert.Equal(0.25f, PlayerPrefs.GetFloat("SoundVolume"));
		}

		[Fact]
		public void ConfigsLookUpByKeyAndIdAndMissingKeysThrow()
		{
			JSONHelper helper = new JSONHelper();
			CharacterInfoConfig characters = new CharacterInfoConfig(helper.LoadFromResources<CharacterData[]>("Config/CharacterInfoConfig"));
			// The lookup key "Sailor" is separate from the record's Name field, which holds
			// "400001".
			Assert.Equal("400001", characters.GetCharacterData("Sailor").Name);
			Assert.Throws<Exception>(() => characters.GetCharacterData("Pirate"));

			ExchargeCollectConfig exchanges = new ExchargeCollectConfig(helper.LoadFromResources<ExchargeCollectData[]>("Config/ExchargeCollectConfig"));
			Assert.Equal(2, exchanges.dataCount);
			Assert.Equal(1003, exchanges.GetExchargeCollectData(2).Collect01);
			Assert.Equal("100", exchanges.GetExchargeCollectData("1").Coin);
			// Looking up a missing id by number gives null, but looking it up by string key
			// throws.
			Assert.Null(exchanges.GetExchargeCollectData(3));
			Assert.Throws<Exception>(() => exchanges.GetExchargeCollectData("3"));
		}
	}
}
