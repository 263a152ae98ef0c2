using System.Collections.Generic;
using GMProtocol.DataType;
using Newtonsoft.Json;
using Xunit;

namespace Rings.Tests
{
	public class ProtocolTests
	{
		[Fact]
		public void ClonesAreIndependentOfTheirPrototype()
		{
			// The clone gets its own dictionaries, so changing one leaves the other as it was.
			Awards awards = new Awards("day1", 5, 10, 1, new Dictionary<string, uint> { { "StopMotion", 1 } }, new Dictionary<string, uint>());
			Awards awardsClone = Awards.GetCloneInstance(awards);
			awardsClone.AddSkillCard["StopMotion"] = 9;
			awardsClone.AddCollectItem["1001"] = 1;
			Assert.Equal(1u, awards.AddSkillCard["StopMotion"]);
			Assert.Empty(awards.AddCollectItem);
			Assert.Equal(10, awardsClone.AddCoin);

			// Zero IDs are dropped: 5, 0, 7, 0, 0, 9 gives the combo 5, 7, 9.
			CollectItemXchgCombo combo = new CollectItemXchgCombo("1", 100, 5, 0, 7, 0, 0, 9);
			Assert.Equal(new List<uint> { 5, 7, 9 }, combo.CollectCombo);
			CollectItemXchgCombo comboClone = CollectItemXchgCombo.GetCloneInstance(combo);
			comboClone.CollectCombo.Add(11);
			Assert.Equal(3, combo.CollectCombo.Count);
		}

		[Fact]
		public void ShopPriceRoundsHalfUpAndStorePriceDoesNotRound()
		{
			// 75 × 30 / 100 = 22.5, which rounds up to 23. 75 × 29 / 100 = 21.75, which gives 22.
			// The store price 4.99 × 80 / 100 = 3.992 stays unrounded.
			Assert.Equal(23u, new ShopItem("Mr_Poop", 75, 30).GetRealPrice());
			Assert.Equal(22u, new ShopItem("Mr_Poop", 75, 29).GetRealPrice());
			Assert.Equal(3.992f, new StoreItem("100.gold.coins", 4.99f, 80).GetRealPrice(), 4);
		}

		[Fact]
		public void ClearEmptiesTheAccountAndStageKeysAgree()
		{
			ClientAccountType account = new ClientAccountType { Name = "Ann", Coin = 5, NowPlanetID = "Earth", NowCountryID = "ROC", NowStateID = "Taiwan", NowStageID = "Taiwan_1" };
			Assert.Equal(ClientAccountType.GetStageKey("Earth", "ROC", "Taiwan", "Taiwan_1"), account.GetNowStageKey());
			Dictionary<string, uint> oldBox = account.SkillCardBox;
			oldBox["AddRings"] = 1;
			// Clear gives the account a new empty box, so a reference held from before keeps its
			// one entry.
			account.Clear();
			Assert.Equal(string.Empty, account.Name);
			Assert.Equal(0ul, account.Coin);
			Assert.Empty(account.SkillCardBox);
			Assert.Single(oldBox);
		}

		[Fact]
		public void ServerJsonDeserializesThroughTheConstructors()
		{
			Dictionary<string, Awards> awards = JsonConvert.DeserializeObject<Dictionary<string, Awards>>(
				"{\"day1\":{\"Key\":\"day1\",\"AddExperience\":3,\"AddCoin\":50,\"AddActionPoint\":1,\"AddSkillCard\":{\"AddRings\":2},\"AddCollectItem\":{}}}");
			Assert.Equal(50, awards["day1"].AddCoin);
			Assert.Equal(2u, awards["day1"].AddSkillCard["AddRings"]);

			ClientAccountType account = JsonConvert.DeserializeObject<ClientAccountType>(
				"{\"SerialNum\":7,\"Name\":\"Ann\",\"FriendList\":{\"8\":{\"SerialNum\":8,\"Name\":\"Bob\",\"FaceType\":2,\"IsOnline\":true,\"IsInviteAccepted\":true}}}");
			Assert.Equal("Bob", account.FriendList[8].Name);
			Assert.True(account.FriendList[8].IsOnline);
			Assert.Equal((ushort)2, account.FriendList[8].FaceType);
			// A collection missing from the JSON comes back empty, not null.
			Assert.Empty(account.CollectItemBox);
		}
	}
}
