// Stand-in for the game server (a plain replacement, not the real server): answers every operation
// that the client sends, from an in-memory state seeded from seed.json, with GMProtocol's keys and
// ErrorCode refusals. It sends no mail: verification codes and support mails are printed on its
// console. Store receipts are never valid here, as billing answers unpaid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text.RegularExpressions;
using System.Threading;
using ExitGames.Client.Photon;
using GMProtocol;
using GMProtocol.DataType;
using Newtonsoft.Json;

namespace GameServer
{
	public class Seed
	{
		public int APRecoverSec;
		public byte StagePlayTime;
		public uint StageExp;
		public List<ClientAccountType> Accounts = new List<ClientAccountType>();
		public Dictionary<string, ShopItem> PlayerFaceShop = new Dictionary<string, ShopItem>();
		public Dictionary<string, ShopItem> SkillCardShop = new Dictionary<string, ShopItem>();
		public Dictionary<string, StoreItem> PayStore = new Dictionary<string, StoreItem>();
		public Dictionary<string, CollectItemXchgCombo> CollectItemXchg = new Dictionary<string, CollectItemXchgCombo>();
		public List<Awards> DailyAwards = new List<Awards>();
	}

	public class GameServer
	{
		private class Session
		{
			public Stream Stream;
			public ulong SerialNum;
			public Dictionary<byte, object> LoginResult;
		}

		private class Refusal : Exception
		{
			public ErrorCode Code;
			public Dictionary<byte, object> Parameters;
			public Refusal(ErrorCode pCode, Dictionary<byte, object> pParameters = null) { Code = pCode; Parameters = pParameters; }
		}

		private static readonly Regex EmailRegex = new Regex(@"^[^@\s]+@[^@\s]+\.[a-zA-Z]{2,6}$");
		private static readonly Regex PasswordRegex = new Regex("^[0-9a-zA-Z]{6,10}$");

		private readonly string seedPath;
		private readonly object stateLock = new object();
		private readonly List<Session> sessions = new List<Session>();
		private readonly Random random = new Random();
		private Seed seed;
		private Dictionary<ulong, ClientAccountType> accounts;
		private Dictionary<ulong, DateTime> apRecoverAt;
		private Dictionary<ulong, string> emailCodes, passwordCodes;
		private TcpListener listener;

		public Action<string> Log = Console.WriteLine;

		public int Port { get; private set; }

		public GameServer(string pSeedPath)
		{
			seedPath = pSeedPath;
			Reset();
		}

		/// <summary>Goes back to the seeded state.</summary>
		public void Reset()
		{
			lock (stateLock)
			{
				seed = JsonConvert.DeserializeObject<Seed>(File.ReadAllText(seedPath));
				accounts = seed.Accounts.ToDictionary(a => a.SerialNum);
				apRecoverAt = new Dictionary<ulong, DateTime>();
				emailCodes = new Dictionary<ulong, string>();
				passwordCodes = new Dictionary<ulong, string>();
			}
		}

		public ClientAccountType Account(ulong pSerialNum)
		{
			lock (stateLock) return accounts[pSerialNum];
		}

		public void Start(IPAddress pAddress, int pPort)
		{
			listener = new TcpListener(pAddress, pPort);
			listener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
			listener.Start();
			Port = ((IPEndPoint)listener.LocalEndpoint).Port;
			TcpListener current = listener;
			new Thread(() => Accept(current)) { IsBackground = true }.Start();
		}

		/// <summary>Stops listening and drops every connection.</summary>
		public void Stop()
		{
			listener.Stop();
			lock (stateLock)
			{
				foreach (Session s in sessions) s.Stream.Dispose();
				sessions.Clear();
			}
		}

		private void Accept(TcpListener pListener)
		{
			try
			{
				while (true)
				{
					TcpClient client = pListener.AcceptTcpClient();
					client.NoDelay = true;
					Session session = new Session { Stream = client.GetStream() };
					lock (stateLock) sessions.Add(session);
					new Thread(() => Serve(session)) { IsBackground = true }.Start();
				}
			}
			catch (Exception) { }
		}

		private void Serve(Session pSession)
		{
			try
			{
				while (WireFormat.Read(pSession.Stream, out byte kind, out byte code, out short returnCode, out Dictionary<byte, object> parameters))
				{
					if (kind != WireFormat.Request) continue;
					lock (stateLock)
					{
						Dictionary<byte, object> reply;
						ErrorCode error = ErrorCode.NoError;
						try { reply = Handle(pSession, (OperationCode)code, parameters); }
						catch (Refusal r) { error = r.Code; reply = r.Parameters; }
						catch (Exception) { error = ErrorCode.InvalidRequestParam; reply = null; }
						Send(pSession, WireFormat.Response, code, error, reply);
						if (code == (byte)OperationCode.k_password_login || code == (byte)OperationCode.k_guest_login)
						{
							Send(pSession, WireFormat.Event, (byte)EventCode.LoginClientAccountResult, ErrorCode.NoError, pSession.LoginResult);
						}
					}
				}
			}
			catch (Exception) { }
			lock (stateLock) sessions.Remove(pSession);
		}

		private void Send(Session pSession, byte pKind, byte pCode, ErrorCode pError, Dictionary<byte, object> pParameters)
		{
			try { WireFormat.Write(pSession.Stream, pKind, pCode, (short)pError, pParameters); }
			catch (Exception) { }
		}

		/// <summary>Sends a friend result event to that player, when online.</summary>
		private void Notify(ulong pSerialNum, EventCode pCode, ulong pAboutSerialNum)
		{
			foreach (Session s in sessions.Where(s => s.SerialNum == pSerialNum).ToList())
			{
				Send(s, WireFormat.Event, (byte)pCode, ErrorCode.NoError, new Dictionary<byte, object> { { 0, (byte)ErrorCode.NoError }, { 1, (long)pAboutSerialNum } });
			}
		}

		private static Dictionary<byte, object> Reply(params object[] pValues)
		{
			Dictionary<byte, object> reply = new Dictionary<byte, object>();
			for (int i = 0; i < pValues.Length; i += 2) reply[Convert.ToByte(pValues[i])] = pValues[i + 1];
			return reply;
		}

		private static string Json(object pValue) { return JsonConvert.SerializeObject(pValue); }

		/// <summary>The logged-in account that the request's serial number names, else the refusal.</summary>
		private ClientAccountType Player(Session pSession, Dictionary<byte, object> pParameters, byte pKey, ErrorCode pOffline)
		{
			ulong serialNum = (ulong)(long)pParameters[pKey];
			if (pSession.SerialNum != serialNum || !accounts.ContainsKey(serialNum)) throw new Refusal(pOffline);
			ClientAccountType account = accounts[serialNum];
			RecoverActionPoint(account);
			return account;
		}

		private void RecoverActionPoint(ClientAccountType pAccount)
		{
			DateTime now = DateTime.UtcNow;
			if (pAccount.ActionPoint >= pAccount.ActionPointLimit)
			{
				apRecoverAt.Remove(pAccount.SerialNum);
				pAccount.APRecoverSec = 0;
				return;
			}
			if (!apRecoverAt.TryGetValue(pAccount.SerialNum, out DateTime at)) at = now.AddSeconds(seed.APRecoverSec);
			while (at <= now && pAccount.ActionPoint < pAccount.ActionPointLimit)
			{
				pAccount.ActionPoint++;
				at = at.AddSeconds(seed.APRecoverSec);
			}
			apRecoverAt[pAccount.SerialNum] = at;
			pAccount.APRecoverSec = pAccount.ActionPoint < pAccount.ActionPointLimit ? (ushort)Math.Ceiling((at - now).TotalSeconds) : (ushort)0;
		}

		private static void Add(Dictionary<string, uint> pBox, Dictionary<string, uint> pItems)
		{
			foreach (KeyValuePair<string, uint> item in pItems) pBox[item.Key] = (pBox.TryGetValue(item.Key, out uint n) ? n : 0) + item.Value;
		}

		private static void TakeOne(Dictionary<string, uint> pBox, string pKey)
		{
			if (--pBox[pKey] == 0) pBox.Remove(pKey);
		}

		private string NewCode(Dictionary<ulong, string> pCodes, ClientAccountType pAccount, string pWhat)
		{
			string code = random.Next(100000, 1000000).ToString();
			pCodes[pAccount.SerialNum] = code;
			Log(string.Format("Verification code for {0} of player {1} ({2}): {3}", pWhat, pAccount.SerialNum, pAccount.Email, code));
			return code;
		}

		private static void CheckCode(Dictionary<ulong, string> pCodes, ulong pSerialNum, string pCode, ErrorCode pOutOfDate, ErrorCode pWrong)
		{
			if (!pCodes.ContainsKey(pSerialNum)) throw new Refusal(pOutOfDate);
			if (pCodes[pSerialNum] != pCode) throw new Refusal(pWrong);
			pCodes.Remove(pSerialNum);
		}

		private void CheckNewEmail(string pEmail)
		{
			if (!EmailRegex.IsMatch(pEmail ?? "")) throw new Refusal(ErrorCode.ParameterEmailFormatError);
			if (accounts.Values.Any(a => string.Equals(a.Email, pEmail, StringComparison.OrdinalIgnoreCase))) throw new Refusal(ErrorCode.OnlineChangeEmailExisting);
		}

		/// <summary>A login request is always taken; its result, refusal or not, is the LoginClientAccountResult event.</summary>
		private Dictionary<byte, object> Login(Session pSession, ClientAccountType pAccount, ErrorCode pError)
		{
			if (pError == ErrorCode.NoError)
			{
				pSession.SerialNum = pAccount.SerialNum;
				pAccount.LastLoginDate = DateTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss");
				pAccount.TotalLoginTimes++;
			}
			pSession.LoginResult = Reply(LoginClientAccountResultParam.ErrorCode, (byte)pError, LoginClientAccountResultParam.SerialNum, (long)(pError == ErrorCode.NoError ? pAccount.SerialNum : 0));
			return null;
		}

		private Dictionary<byte, object> Handle(Session pSession, OperationCode pCode, Dictionary<byte, object> p)
		{
			ClientAccountType me;
			switch (pCode)
			{
				case OperationCode.k_password_login:
				{
					me = accounts.Values.FirstOrDefault(a => a.Email != "" && string.Equals(a.Email, (string)p[0], StringComparison.OrdinalIgnoreCase));
					if (me == null) return Login(pSession, me, ErrorCode.PasswordLoginAccountFailed);
					return Login(pSession, me, me.Password != (string)p[1] ? ErrorCode.PasswordLoginPasswordFailed : ErrorCode.NoError);
				}
				case OperationCode.k_guest_login:
				{
					ulong serialNum = (ulong)(long)p[(byte)GuestLoginRequestParam.LoginSerialNum];
					if (!accounts.TryGetValue(serialNum, out me)) return Login(pSession, me, ErrorCode.GuestLoginAccountFailed);
					return Login(pSession, me, me.Email != "" ? ErrorCode.GuestLoginNotGuestAccount : ErrorCode.NoError);
				}
				case OperationCode.k_online_change_name:
					me = Player(pSession, p, (byte)OnlineChangeNameRequestParam.SerialNum, ErrorCode.OnlineChangeDataPlayerNotExist);
					string name = (string)p[(byte)OnlineChangeNameRequestParam.NewName];
					if (string.IsNullOrWhiteSpace(name)) throw new Refusal(ErrorCode.OnlineChangeDataNotValid);
					me.Name = name;
					return null;
				case OperationCode.k_online_change_facetype:
					me = Player(pSession, p, (byte)OnlineChangeFaceTypeRequestParam.SerialNum, ErrorCode.OnlineChangeDataPlayerNotExist);
					ushort face = (ushort)(short)p[(byte)OnlineChangeFaceTypeRequestParam.NewFaceType];
					if (!me.FaceTypeOwned.TryGetValue(((PlayerFaceType)face).ToString(), out uint owned) || owned == 0) throw new Refusal(ErrorCode.ParameterFaceTypeInvalid);
					me.FaceType = face;
					return null;
				case OperationCode.k_online_change_email:
				case OperationCode.k_online_change_password:
				{
					bool isEmail = pCode == OperationCode.k_online_change_email;
					me = Player(pSession, p, (byte)OnlineChangeEmailRequestParam.SerialNum, ErrorCode.OnlineChangeDataPlayerNotExist);
					if (me.Email == "") throw new Refusal(ErrorCode.OnlineChangeDataIllegalAccountType);
					NewCode(isEmail ? emailCodes : passwordCodes, me, isEmail ? "the email change" : "the password change");
					return Reply(OnlineChangeEmailResponseParam.IsVerificationExist, true, OnlineChangeEmailResponseParam.VerificationValidSec, 600);
				}
				case OperationCode.k_online_change_email_verify:
				{
					me = Player(pSession, p, (byte)OnlineChangeEmailVerifyRequestParam.SerialNum, ErrorCode.OnlineChangeDataPlayerNotExist);
					string newEmail = (string)p[(byte)OnlineChangeEmailVerifyRequestParam.NewEmail];
					CheckCode(emailCodes, me.SerialNum, (string)p[(byte)OnlineChangeEmailVerifyRequestParam.VerificationCode], ErrorCode.OnlineChangeEmailVerifyOutOfDate, ErrorCode.OnlineChangeEmailVerifyError);
					CheckNewEmail(newEmail);
					me.Email = newEmail;
					return null;
				}
				case OperationCode.k_online_change_password_verify:
				{
					me = Player(pSession, p, (byte)OnlineChangePasswordVerifyRequestParam.SerialNum, ErrorCode.OnlineChangeDataPlayerNotExist);
					string newPassword = (string)p[(byte)OnlineChangePasswordVerifyRequestParam.NewPassword];
					CheckCode(passwordCodes, me.SerialNum, (string)p[(byte)OnlineChangePasswordVerifyRequestParam.VerificationCode], ErrorCode.OnlineChangePasswordVerifyOutOfDate, ErrorCode.OnlineChangePasswordVerifyError);
					if (!PasswordRegex.IsMatch(newPassword)) throw new Refusal(ErrorCode.ParameterPasswordFormatError);
					me.Password = newPassword;
					return null;
				}
				case OperationCode.k_online_guest_bind_password:
				{
					me = Player(pSession, p, (byte)OnlineGuestBindPasswordRequestParam.SerialNum, ErrorCode.OnlineChangeDataPlayerNotExist);
					if (me.Email != "") throw new Refusal(ErrorCode.OnlineChangeDataIllegalAccountType);
					string email = (string)p[(byte)OnlineGuestBindPasswordRequestParam.Email];
					string password = (string)p[(byte)OnlineGuestBindPasswordRequestParam.Password];
					CheckNewEmail(email);
					if (!PasswordRegex.IsMatch(password)) throw new Refusal(ErrorCode.ParameterPasswordFormatError);
					me.Email = email;
					me.Password = password;
					return null;
				}
				case OperationCode.k_send_game_support_mail:
				{
					string email = (string)p[0], subject = (string)p[1], description = (string)p[2];
					if (!EmailRegex.IsMatch(email ?? "")) throw new Refusal(ErrorCode.SendGameSupportMailInvalidEmail);
					if (string.IsNullOrEmpty(subject)) throw new Refusal(ErrorCode.SendGameSupportMailSubjectNotExist);
					if (string.IsNullOrEmpty(description)) throw new Refusal(ErrorCode.SendGameSupportMailDescriptionNotExist);
					Log(string.Format("Support mail from {0}: {1}\n{2}", email, subject, description));
					return null;
				}
				case OperationCode.k_get_client_account_package:
					me = Player(pSession, p, 0, ErrorCode.GetClientAccountPackageOffLine);
					return Reply(GetClientAccountPackageResponseParam.ClientAccount, Json(me));
				case OperationCode.k_get_today_awards:
				{
					me = Player(pSession, p, 0, ErrorCode.GetTodayAwardsOffLine);
					if (me.TodayAwardGotStatus > 0) throw new Refusal(ErrorCode.GetTodayAwardsAlreadyGot);
					Awards award = seed.DailyAwards[me.DayAwardCycleDay % seed.DailyAwards.Count];
					me.Experience += (uint)award.AddExperience;
					me.Coin += (ulong)award.AddCoin;
					me.ActionPoint += (byte)award.AddActionPoint;
					Add(me.SkillCardBox, award.AddSkillCard);
					Add(me.CollectItemBox, award.AddCollectItem);
					me.TodayAwardGotStatus = 1;
					me.DayAwardCycleDay = (byte)((me.DayAwardCycleDay + 1) % seed.DailyAwards.Count);
					RecoverActionPoint(me);
					return Reply(GetTodayAwardsResponseParam.AwardList, Json(new Dictionary<string, Awards> { { award.Key, award } }), GetTodayAwardsResponseParam.ClientAccount, Json(me));
				}
				case OperationCode.k_get_skillcard_box_package:
					me = Player(pSession, p, 0, ErrorCode.GetSkillCardBoxPackageOffLine);
					return Reply(GetSkillCardBoxPackageResponseParam.SkillCardBox, Json(me.SkillCardBox));
				case OperationCode.k_use_skillcard:
				{
					me = Player(pSession, p, 0, ErrorCode.UseSkillCardOffLine);
					string key = (string)p[1];
					if (!me.SkillCardBox.TryGetValue(key, out uint count)) throw new Refusal(ErrorCode.UseSkillCardNotFound);
					if (count == 0) throw new Refusal(ErrorCode.UseSkillCardIsEmpty);
					TakeOne(me.SkillCardBox, key);
					return Reply(0, Json(me.SkillCardBox));
				}
				case OperationCode.k_get_collectitem_box_package:
					me = Player(pSession, p, 0, ErrorCode.GetCollectItemBoxPackageOffLine);
					return Reply(GetCollectItemBoxPackageResponseParam.CollectItemBox, Json(me.CollectItemBox));
				case OperationCode.k_exchange_collectitem:
				{
					me = Player(pSession, p, (byte)ExchangeCollectItemRequestParam.SerialNum, ErrorCode.ExchangeCollectItemOffLine);
					if (!seed.CollectItemXchg.TryGetValue((string)p[(byte)ExchangeCollectItemRequestParam.ExchangeKey], out CollectItemXchgCombo combo)) throw new Refusal(ErrorCode.ExchangeCollectItemXchgKeyFail);
					if (combo.CollectCombo.Any(id => !me.CollectItemBox.ContainsKey(id.ToString()))) throw new Refusal(ErrorCode.ExchangeCollectItemNotEnough);
					foreach (uint id in combo.CollectCombo) TakeOne(me.CollectItemBox, id.ToString());
					me.Coin += combo.Coin;
					return Reply(ExchangeCollectItemResponseParam.CollectItemBox, Json(me.CollectItemBox), ExchangeCollectItemResponseParam.Coin, (long)me.Coin);
				}
				case OperationCode.k_get_friend_list_package:
					me = Player(pSession, p, 0, ErrorCode.OnlineOpFriendListPlayerOffline);
					foreach (FriendInfo f in me.FriendList.Values)
					{
						f.Name = accounts[f.SerialNum].Name;
						f.FaceType = accounts[f.SerialNum].FaceType;
						f.IsOnline = sessions.Any(s => s.SerialNum == f.SerialNum);
					}
					return Reply(GetFriendListPackageResponseParam.FriendList, Json(me.FriendList));
				case OperationCode.k_get_invite_list_package:
					me = Player(pSession, p, 0, ErrorCode.OnlineOpFriendListPlayerOffline);
					return Reply(GetInviteListPackageResponseParam.InviteList, Json(me.InviteList));
				case OperationCode.k_get_recommend_list_package:
				{
					me = Player(pSession, p, 0, ErrorCode.OnlineOpFriendListPlayerOffline);
					ClientAccountType self = me;
					Dictionary<ulong, RecommendInfo> list = accounts.Values
						.Where(a => a.SerialNum != self.SerialNum && !self.FriendList.ContainsKey(a.SerialNum) && !self.InviteList.ContainsKey(a.SerialNum) && !a.InviteList.ContainsKey(self.SerialNum))
						.Take(10).ToDictionary(a => a.SerialNum, a => new RecommendInfo(a.SerialNum, a.Name, a.FaceType));
					return Reply(GetRecommendListPackageResponseParam.RecommendList, Json(list));
				}
				case OperationCode.k_send_invite_friend_asking:
				{
					me = Player(pSession, p, 0, ErrorCode.OnlineOpFriendListPlayerOffline);
					ulong other = (ulong)(long)p[1];
					if (other == me.SerialNum) throw new Refusal(ErrorCode.SendInviteFriendCanNotInviteSelf);
					if (!accounts.TryGetValue(other, out ClientAccountType target)) throw new Refusal(ErrorCode.SendInviteFriendNotExist);
					if (me.FriendList.ContainsKey(other)) throw new Refusal(ErrorCode.SendInviteFriendAlreadyFriend);
					if (target.InviteList.ContainsKey(me.SerialNum)) throw new Refusal(ErrorCode.SendInviteFriendRepeatInviting);
					if (me.InviteList.ContainsKey(other)) throw new Refusal(ErrorCode.SendInviteFriendAlreadyBeInvited);
					if (me.FriendList.Count >= me.FriendMax) throw new Refusal(ErrorCode.SendInviteFriendReachedFriendLimit);
					target.InviteList[me.SerialNum] = new InviteInfo(me.SerialNum, me.Name, me.FaceType);
					return null;
				}
				case OperationCode.k_accepte_invite_friend_asking:
				{
					me = Player(pSession, p, (byte)AcceptInviteFriendAskingRequestParam.SerialNum, ErrorCode.OnlineOpFriendListPlayerOffline);
					ulong other = (ulong)(long)p[(byte)AcceptInviteFriendAskingRequestParam.AcceptInviteSN];
					if (!me.InviteList.ContainsKey(other)) throw new Refusal(ErrorCode.AcceptInviteFriendAskingNoInfo);
					if (!accounts.TryGetValue(other, out ClientAccountType asker)) throw new Refusal(ErrorCode.AcceptInviteFriendAskingNotExist);
					if (me.FriendList.ContainsKey(other)) throw new Refusal(ErrorCode.AcceptInviteFriendAskingAlreadyFriend);
					if (me.FriendList.Count >= me.FriendMax || asker.FriendList.Count >= asker.FriendMax) throw new Refusal(ErrorCode.AcceptInviteFriendAskingReachedFriendLimit);
					me.InviteList.Remove(other);
					me.FriendList[other] = new FriendInfo(other, asker.Name, asker.FaceType, false, true);
					asker.FriendList[me.SerialNum] = new FriendInfo(me.SerialNum, me.Name, me.FaceType, true, true);
					Notify(other, EventCode.AcceptInviteFriendAskingResult, me.SerialNum);
					return null;
				}
				case OperationCode.k_deny_invite_friend_asking:
				{
					me = Player(pSession, p, (byte)DenyInviteFriendAskingRequestParam.SerialNum, ErrorCode.OnlineOpFriendListPlayerOffline);
					ulong other = (ulong)(long)p[(byte)DenyInviteFriendAskingRequestParam.DenyInviteSN];
					if (!me.InviteList.Remove(other)) throw new Refusal(ErrorCode.DenyInviteFriendAskingNoInfo);
					Notify(other, EventCode.DenyInviteFriendAskingResult, me.SerialNum);
					return null;
				}
				case OperationCode.k_delete_friend:
				{
					me = Player(pSession, p, (byte)DeleteFriendRequestParam.SerialNum, ErrorCode.OnlineOpFriendListPlayerOffline);
					ulong other = (ulong)(long)p[(byte)DeleteFriendRequestParam.FriendSN];
					if (!me.FriendList.Remove(other)) throw new Refusal(ErrorCode.DeleteFriendNoInfo);
					if (accounts.TryGetValue(other, out ClientAccountType friend)) friend.FriendList.Remove(me.SerialNum);
					Notify(other, EventCode.DeleteFriendResult, me.SerialNum);
					return null;
				}
				case OperationCode.k_gift_ap_to_friend:
				{
					me = Player(pSession, p, (byte)GiftAPToFriendRequestParam.SerialNum, ErrorCode.GiftAPToFriendOffline);
					ulong other = (ulong)(long)p[(byte)GiftAPToFriendRequestParam.FriendSN];
					if (!me.FriendList.ContainsKey(other)) throw new Refusal(ErrorCode.GiftAPToFriendNoInfo);
					if (!accounts.TryGetValue(other, out ClientAccountType friend)) throw new Refusal(ErrorCode.GiftAPToFriendInfoNotExist);
					if (me.APGiftedList.TryGetValue(other, out uint times) && times > 0) throw new Refusal(ErrorCode.GiftAPToFriendReachLimitTimes);
					me.APGiftedList[other] = times + 1;
					friend.ActionPoint++;
					Notify(other, EventCode.GiftAPToFriendResult, me.SerialNum);
					return null;
				}
				case OperationCode.k_get_playerface_shop:
					me = Player(pSession, p, 0, ErrorCode.OnlineOpGameShopPlayerOffline);
					return Reply(GetPlayerFaceShopResponseParam.PlayerFaceShop, Json(seed.PlayerFaceShop));
				case OperationCode.k_exchange_playerface:
				{
					me = Player(pSession, p, (byte)ExchangePlayerFaceRequestParam.SerialNum, ErrorCode.OnlineOpGameShopPlayerOffline);
					string key = (string)p[(byte)ExchangePlayerFaceRequestParam.BuyPlayerFaceKey];
					if (!seed.PlayerFaceShop.TryGetValue(key, out ShopItem item)) throw new Refusal(ErrorCode.ExchangePlayerFaceKeyNotExist);
					if (me.Coin < item.GetRealPrice()) throw new Refusal(ErrorCode.ExchangePlayerFaceCoinNotEnough);
					me.Coin -= item.GetRealPrice();
					me.FaceTypeOwned[key] = 1;
					return Reply(ExchangePlayerFaceResponseParam.BuyPlayerFaceKey, key, ExchangePlayerFaceResponseParam.PlayerFaceOwned, Json(me.FaceTypeOwned));
				}
				case OperationCode.k_get_skillcard_shop:
					me = Player(pSession, p, 0, ErrorCode.OnlineOpGameShopPlayerOffline);
					return Reply(GetSkillCardShopResponseParam.SkillCardShop, Json(seed.SkillCardShop));
				case OperationCode.k_exchange_skillcard:
				{
					// The client reads the refused cards from every failure of this operation.
					Dictionary<string, uint> buy = JsonConvert.DeserializeObject<Dictionary<string, uint>>((string)p[(byte)ExchangeSkillCardRequestParam.BuySkillCardList]);
					Dictionary<byte, object> failed = Reply(ExchangeSkillCardFailResponseParam.FailSkillCardList, Json(buy));
					try { me = Player(pSession, p, (byte)ExchangeSkillCardRequestParam.SerialNum, ErrorCode.OnlineOpGameShopPlayerOffline); }
					catch (Refusal r) { throw new Refusal(r.Code, failed); }
					if (buy.Keys.Any(k => !seed.SkillCardShop.ContainsKey(k))) throw new Refusal(ErrorCode.ExchangeSkillCardKeyNotExist, failed);
					if (buy.Any(b => (me.SkillCardBox.TryGetValue(b.Key, out uint n) ? n : 0) + b.Value > 99)) throw new Refusal(ErrorCode.ExchangeSkillCardKeyOverLimit, failed);
					ulong total = (ulong)buy.Sum(b => (long)seed.SkillCardShop[b.Key].GetRealPrice() * b.Value);
					if (me.Coin < total) throw new Refusal(ErrorCode.ExchangeSkillCardCoinNotEnough, failed);
					me.Coin -= total;
					Add(me.SkillCardBox, buy);
					return Reply(ExchangeSkillCardResponseParam.BuySkillCardList, Json(buy), ExchangeSkillCardResponseParam.SkillCardBox, Json(me.SkillCardBox));
				}
				case OperationCode.GetPayStore:
					me = Player(pSession, p, (byte)Parameter.SerialNum, ErrorCode.OnlineOpPayStorePlayerOffline);
					return Reply(Parameter.SStoreItemsJson, Json(seed.PayStore));
				case OperationCode.BuyStoreItem:
					me = Player(pSession, p, (byte)Parameter.SerialNum, ErrorCode.OnlineOpPayStorePlayerOffline);
					if (!seed.PayStore.ContainsKey((string)p[(byte)Parameter.StoreItemKey])) throw new Refusal(ErrorCode.BuyStoreItemNotExist);
					// No receipt is valid here: the billing stand-in answers unpaid.
					throw new Refusal(ErrorCode.BuyStoreItemFailed);
				case OperationCode.GetStoreItemBoughtRecord:
					me = Player(pSession, p, (byte)Parameter.SerialNum, ErrorCode.OnlineOpPayStorePlayerOffline);
					if (!seed.PayStore.ContainsKey((string)p[(byte)Parameter.StoreItemKey])) throw new Refusal(ErrorCode.GetStoreItemBoughtRecordStoreItemNotExist);
					return Reply(Parameter.BoughtCount, 0);
				case OperationCode.EnterStage:
				{
					me = Player(pSession, p, (byte)Parameter.SerialNum, ErrorCode.OnlineOpStagePlayerOffline);
					me.NowPlanetID = (string)p[(byte)Parameter.PlanetID];
					me.NowCountryID = (string)p[(byte)Parameter.CountryID];
					me.NowStateID = (string)p[(byte)Parameter.StateID];
					me.NowStageID = (string)p[(byte)Parameter.StageID];
					me.StagePassStatus = (byte)(me.StagePassRecord.ContainsKey(me.GetNowStageKey()) ? 1 : 0);
					if (me.ActionPoint == 0 && me.StagePassStatus == 0) throw new Refusal(ErrorCode.EnterStageAPNotEnough);
					if (me.ActionPoint > 0) me.ActionPoint--;
					RecoverActionPoint(me);
					return Reply(Parameter.Status, me.StagePassStatus, Parameter.ActionPoint, (short)me.ActionPoint, Parameter.StagePlayTime, seed.StagePlayTime);
				}
				case OperationCode.StagePassed:
				{
					me = Player(pSession, p, (byte)Parameter.SerialNum, ErrorCode.OnlineOpStagePlayerOffline);
					Add(me.CollectItemBox, JsonConvert.DeserializeObject<Dictionary<string, uint>>((string)p[(byte)Parameter.CollectItemJson]));
					string key = me.GetNowStageKey();
					me.StagePassRecord[key] = (me.StagePassRecord.TryGetValue(key, out uint passed) ? passed : 0) + 1;
					me.StagePassStatus = 1;
					me.Experience += seed.StageExp;
					return Reply(Parameter.Status, me.StagePassStatus, Parameter.ExpTotal, (int)me.Experience, Parameter.CollectItemJson, Json(me.CollectItemBox));
				}
				case OperationCode.StageFailed:
					me = Player(pSession, p, (byte)Parameter.SerialNum, ErrorCode.OnlineOpStagePlayerOffline);
					return Reply(Parameter.Status, me.StagePassStatus);
			}
			throw new Refusal(ErrorCode.InvalidOperationCode);
		}
	}
}
