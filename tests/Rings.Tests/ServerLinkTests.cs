using System.Collections.Generic;
using GMProtocol.DataType;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Rings.Tests
{
	/// <summary>Each group of operations against the game server stand-in, through ServerConnector's components.</summary>
	public class ServerLinkTests
	{
		/// <summary>
		/// The connector is a shared singleton, so every test reaches the same instance and its
		/// player, shop, store and stage components.
		/// </summary>
		private static ServerConnector Connector { get { return Singleton<ServerConnector>.Instance; } }

		/// <summary>
		/// Server refusals are checked by the reply code they put on screen, not by a return value.
		/// </summary>
		private static void UntilShown(string pText) { TestEngine.Until(() => TestEngine.Screen().Contains(pText)); }

		[Fact]
		public void AccountLoginsAndChanges()
		{
			TestEngine.Connect();
			ServerAPI.PasswordLogin("sailor@example.com", "wrong1");
			UntilShown("PasswordLoginPasswordFailed");
			// Guest id 99 has no account and is refused; id 2 is the guest account the other tests
			// log in as.
			ServerAPI.GuestLogin(99);
			UntilShown("GuestLoginAccountFailed");
			ServerAPI.GuestLogin(2);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Name == "Guest");

			// The password login replaces the guest. The 500 starting coins are the base the other
			// coin figures in these tests build on.
			ClientAccountType account = TestEngine.Connect("sailor@example.com", "sail123");
			Assert.Equal(500ul, account.Coin);
			// Name and face changes go through the Map scene's settings page, so its instance must
			// exist before they are sent.
			SceneManager.LoadScene("Map");
			TestEngine.Until(() => SettingPageEvent.Instance != null);
			ServerAPI.OnlineChangeName(1, "Captain");
			// The name is checked on the server's account and the face on the client's copy, so
			// both directions are covered.
			TestEngine.Until(() => TestEngine.Server.Account(1).Name == "Captain");
			ServerAPI.OnlineChangeFaceType(1, (ushort)PlayerFaceType.Mr_Poop);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.FaceType == (ushort)PlayerFaceType.Mr_Poop);

			ServerAPI.SendGameSupportMail("captain@example.com", "Help", "The sea is rough.");
			UntilShown("Your report has been sent.");
			// The body must reach the server log, not just raise the confirmation shown on screen.
			Assert.Contains(TestEngine.ServerLog, l => l.Contains("The sea is rough."));
		}

		[Fact]
		public void GuestBindRefusesAnEmailInUse()
		{
			TestEngine.Connect();
			ServerAPI.GuestLogin(2);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Name == "Guest");
			SceneManager.LoadScene("Map");
			TestEngine.Until(() => SettingPageEvent.Instance != null);
			// The email already belongs to account 1, so binding it to the guest is refused.
			ServerAPI.OnlineGuestBindPassword(2, "sailor@example.com", "guest12");
			UntilShown("OnlineChangeEmailExisting");
		}

		[Fact]
		public void TodaysAwardsAreGivenOnce()
		{
			TestEngine.Connect("sailor@example.com", "sail123");
			Connector.ComServerPlayer.GetTodayAwards(1);
			TestEngine.Until(() => ClientData.Instance.TodayAwards.ContainsKey("Day1"));
			// The day's award adds 50 to the 500 held, giving 550, plus one SlowMotion card.
			Assert.Equal(550ul, ClientData.Instance.ClientAccount.Coin);
			Assert.Equal(1u, ClientData.Instance.ClientAccount.SkillCardBox["SlowMotion"]);
			// A second claim for the same day is refused rather than paid again.
			Connector.ComServerPlayer.GetTodayAwards(1);
			UntilShown("GetTodayAwardsAlreadyGot");
		}

		[Fact]
		public void SkillCardsAreListedAndAnUnownedCardRefused()
		{
			TestEngine.Connect("sailor@example.com", "sail123");
			// The box is emptied first, so a count of 2 can only come from the server's package.
			ClientData.Instance.ClientAccount.SkillCardBox = new Dictionary<string, uint>();
			ServerAPI.GetSkillCardBoxPackage(1);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.SkillCardBox.Count == 2);
			ServerAPI.UseSkillCard(1, "SlowMotion");
			UntilShown("UseSkillCardNotFound");
		}

		[Fact]
		public void CollectItemsAreListedAndTooFewRefused()
		{
			TestEngine.Connect("sailor@example.com", "sail123");
			// The box is emptied first, so a count of 3 can only come from the server's package.
			ClientData.Instance.ClientAccount.CollectItemBox = new Dictionary<string, uint>();
			ServerAPI.GetCollectItemBoxPackage(1);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.CollectItemBox.Count == 3);
			ServerAPI.ExchangeCollectItem(1, "2");
			UntilShown("ExchangeCollectItemNotEnough");
		}

		[Fact]
		public void FriendsAreListedInvitedAndGifted()
		{
			TestEngine.Connect("sailor@example.com", "sail123");
			Connector.ComServerPlayer.GetRecommendListPackage(1);
			// Account 3 is already a friend (it is deleted below) and must not be recommended.
			TestEngine.Until(() => ClientData.Instance.RecommendList.ContainsKey(2));
			Assert.False(ClientData.Instance.RecommendList.ContainsKey(3));
			Connector.ComServerPlayer.SendInviteFriendAsking(1, 2);
			TestEngine.Until(() => TestEngine.Server.Account(2).InviteList.ContainsKey(1));
			// A repeat invite to the same account is refused while the first one is pending.
			Connector.ComServerPlayer.SendInviteFriendAsking(1, 2);
			UntilShown("SendInviteFriendRepeatInviting");
			Connector.ComServerPlayer.AcceptInviteFriendAsking(1, 4);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.FriendList.ContainsKey(4));
			Connector.ComServerPlayer.DenyInviteFriendAsking(1, 5);
			// Accepting 4 and denying 5 leaves no invites.
			TestEngine.Until(() => ClientData.Instance.ClientAccount.InviteList.Count == 0);
			Connector.ComServerPlayer.DeleteFriend(1, 3);
			TestEngine.Until(() => !ClientData.Instance.ClientAccount.FriendList.ContainsKey(3));
			// Deleting removes the link on the server side too.
			Assert.False(TestEngine.Server.Account(3).FriendList.ContainsKey(1));
			Connector.ComServerPlayer.GiftAPToFriend(1, 4);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.APGiftedList.ContainsKey(4));
			// Account 4 ends with 6 action points. A second gift to it is refused once the limit
			// is reached.
			Assert.Equal(6, TestEngine.Server.Account(4).ActionPoint);
			Connector.ComServerPlayer.GiftAPToFriend(1, 4);
			UntilShown("GiftAPToFriendReachLimitTimes");
		}

		[Fact]
		public void ShopsSellFacesAndCardsForCoins()
		{
			TestEngine.Connect("sailor@example.com", "sail123");
			Connector.ComServerShop.GetPlayerFaceShop(1);
			TestEngine.Until(() => ClientData.Instance.PlayerFaceShop.Count == 3);
			Connector.ComServerShop.ExchangePlayerFace(1, "Poozy_Bearizy");
			// Poozy_Bearizy costs more than the 500 coins held. Mr_Pineapple costs 300, leaving
			// 200.
			UntilShown("ExchangePlayerFaceCoinNotEnough");
			Connector.ComServerShop.ExchangePlayerFace(1, "Mr_Pineapple");
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Coin == 200);
			Assert.True(ClientData.Instance.ClientAccount.FaceTypeOwned.ContainsKey("Mr_Pineapple"));
			Connector.ComServerShop.GetSkillCardShop(1);
			TestEngine.Until(() => ClientData.Instance.SkillCardShop.Count == 3);
			Connector.ComServerShop.ExchangeSkillCard(1, new Dictionary<string, uint> { { "AddRings", 2 } });
			// Two AddRings cards at 90 each cost 180, leaving 20. One was already owned, making 3.
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Coin == 20);
			Assert.Equal(3u, ClientData.Instance.ClientAccount.SkillCardBox["AddRings"]);
			Connector.ComServerShop.ExchangeSkillCard(1, new Dictionary<string, uint> { { "StopMotion", 1 } });
			// StopMotion costs more than the 20 coins left.
			UntilShown("ExchangeSkillCardCoinNotEnough");
		}

		[Fact]
		public void PayStoreAndBoughtRecordAreListed()
		{
			TestEngine.Connect("sailor@example.com", "sail123");
			ServerAPI.GetPayStore(1);
			TestEngine.Until(() => ClientData.Instance.PayStore.Count == 2);
			Assert.Equal(0.99f, ClientData.Instance.PayStore["100.gold.coins"].GetRealPrice(), 3);
			// A non-zero count is set first, so reading 0 proves the server's reply was applied.
			ClientData.Instance.StoreItemBoughtCount = 7;
			Connector.ComServerStore.GetStoreItemBoughtRecord(1, "100.gold.coins");
			TestEngine.Until(() => ClientData.Instance.StoreItemBoughtCount == 0);
		}

		[Fact]
		public void StagesTakeActionPointsAndGiveExperienceAndItems()
		{
			TestEngine.Connect();
			ServerAPI.GuestLogin(2);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Name == "Guest");
			// The guest has too few action points, so entering is refused.
			Connector.ComServerStage.EnterStage(2, "Earth", "ROC", "Taiwan", "Taiwan_1");
			UntilShown("EnterStageAPNotEnough");

			TestEngine.Connect("sailor@example.com", "sail123");
			Connector.ComServerStage.EnterStage(1, "Earth", "ROC", "Taiwan", "Taiwan_1");
			TestEngine.Until(() => ClientData.Instance.ClientAccount.ActionPoint == 2);
			Assert.False(ClientData.Instance.GetStagePassStatus());
			// A pass gives 50 experience and the reported item, and turns the pass status on.
			Connector.ComServerStage.StagePassed(1, new Dictionary<string, uint> { { "1004", 1 } }, 30);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Experience == 50);
			Assert.Equal(1u, ClientData.Instance.ClientAccount.CollectItemBox["1004"]);
			Assert.True(ClientData.Instance.GetStagePassStatus());
			// The status is cleared by hand, so only the StageFailed reply can set it again.
			ClientData.Instance.ClientAccount.StagePassStatus = 0;
			Connector.ComServerStage.StageFailed(1);
			TestEngine.Until(() => ClientData.Instance.GetStagePassStatus());
		}

		[Fact]
		public void ReconnectsAndLogsInAgainAfterTheServerRestarts()
		{
			TestEngine.Connect("sailor@example.com", "sail123");
			bool reconnected = false;
			// |= keeps a true once seen, even if the event fires again with false.
			Connector.OnReConnectFinished += ok => reconnected |= ok;
			// The port is kept so the restarted server listens where the connector reconnects.
			int port = TestEngine.Server.Port;
			TestEngine.Server.Stop();
			TestEngine.Until(() => !ServerAPI.IsServerConnected());
			TestEngine.Server.Start(System.Net.IPAddress.Loopback, port);
			TestEngine.Until(() => reconnected);
			// The login sent again comes first on the new connection, so this request is answered, not refused as offline.
			ClientData.Instance.ClientAccount = new ClientAccountType();
			ServerAPI.GetClientAccountPackage(1);
			TestEngine.Until(() => ClientData.Instance.ClientAccount.Name == "Sailor");
			Assert.DoesNotContain("OffLine", TestEngine.Screen());

			// A disconnect asked for stays; a destroyed connector is made again on the next call.
			bool retried = false;
			Connector.OnReConnect += () => retried = true;
			Connector.ServerDisconnect();
			TestEngine.Until(() => !ServerAPI.IsServerConnected());
			TestEngine.Settle();
			// Either the retry event or a live link would mean the disconnect that was asked for
			// got undone.
			Assert.False(retried || ServerAPI.IsServerConnected());
			Object.Destroy(Connector.gameObject);
			// Destroy takes effect at the end of the frame, so one frame passes before the
			// connector is asked for again.
			Engine.Frames(1);
			ServerAPI.ServerConnect();
			TestEngine.Until(ServerAPI.IsServerConnected);
		}
	}
}
