/*
 * Builds Photon requests for player, daily award, skill card, collect item and friend operations,
 * and turns the server's replies into typed calls on ServerAPI. Each request method fills a fresh
 * parameter dictionary keyed by byte and hands it to the ServerConnector singleton, which sends it
 * only while connected. Replies come back through ServerConnector's fan-out into
 * OnReceiveOperationDone or OnReceiveOperationFail. These switch on the operation code,
 * deserialize any JSON payload with Newtonsoft.Json and call the matching Done or Fail method. The
 * class keeps no fields, so a reply is tied to its request only by its operation code.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GMProtocol;
using GMProtocol.DataType;
using Newtonsoft.Json;

/// <summary>
/// Handles player, reward, card, collectible and friend operations; it ignores operation codes it
/// does not list, because every handler receives every response.
/// </summary>
public class ServerPlayer : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Each reply carries its payload as a JSON string in parameter 0, and some carry a second
    /// value in parameter 1; a missing key or a wrong type throws here.
    /// </summary>
    public void OnReceiveOperationDone(OperationResponse pOperationResponse)
    {
        // The byte code is cast without a range check; a value with no case below simply leaves
        // the switch, so responses for other operations pass through here with no effect.
        OperationCode _operationCode = (OperationCode)pOperationResponse.OperationCode;

        // The variable _account_package_string is declared in the first case and reused in later
        // cases as a shared scratch holder for each reply's JSON.
        switch (_operationCode)
        {
            case OperationCode.k_get_client_account_package:
                // The whole account arrives as one JSON string; ServerAPI receives only the
                // deserialized ClientAccountType, never the raw text.
                string _account_package_string = (string)pOperationResponse.Parameters[(byte)GetClientAccountPackageResponseParam.ClientAccount];
                ClientAccountType _account_package = JsonConvert.DeserializeObject<ClientAccountType>(_account_package_string);
                // This call runs while ServerConnector's Update is pumping Photon, so whatever
                // ServerAPI does with the account happens within that frame.
                ServerAPI.GetClientAccountPackageDone(_account_package);

                break;
            case OperationCode.k_get_today_awards:
                _account_package_string = (string)pOperationResponse.Parameters[(byte)GetTodayAwardsResponseParam.AwardList];
                // Award entries are keyed by string; an empty JSON object yields an empty map,
                // which is still forwarded.
                Dictionary<string, Awards> _awards_list = JsonConvert.DeserializeObject<Dictionary<string, Awards>>(_account_package_string);

                // Today's awards replies carry two JSON payloads: the award map in parameter 0 and
                // the refreshed account in parameter 1.
                string _awards_account_package_string = (string)pOperationResponse.Parameters[(byte)GetTodayAwardsResponseParam.ClientAccount];
                // Both payloads are parsed before ServerAPI is called, so if either is absent or
                // fails to parse, GetTodayAwardsDone is not called at all.
                ClientAccountType _awards_account_package = JsonConvert.DeserializeObject<ClientAccountType>(_awards_account_package_string);

                ServerAPI.GetTodayAwardsDone(_awards_list, _awards_account_package);
                break;
            case OperationCode.k_get_skillcard_box_package:
                _account_package_string = (string)pOperationResponse.Parameters[(byte)GetSkillCardBoxPackageResponseParam.SkillCardBox];
                // The box arrives as a map from string keys to uint values, the same shape that
                // the use-skill-card reply below is decoded into.
                Dictionary<string, uint> _skillcard_box_package = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_account_package_string);
                ServerAPI.GetSkillCardBoxPackageDone(_skillcard_box_package);
                break;
            case OperationCode.k_use_skillcard:
                // This case indexes parameter 0 directly rather than through a named response
                // enum, so a change to the reply layout has to be matched here by hand.
                _account_package_string = (string)pOperationResponse.Parameters[(byte)0];
                Dictionary<string, uint> _skillcard_box_list = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_account_package_string);
                ServerAPI.UseSkillCardDone(_skillcard_box_list);
                break;
            case OperationCode.k_get_collectitem_box_package:
                _account_package_string = (string)pOperationResponse.Parameters[(byte)GetCollectItemBoxPackageResponseParam.CollectItemBox];
                Dictionary<string, uint> _collectitem_box_package = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_account_package_string);
                ServerAPI.GetCollectItemBoxPackageDone(_collectitem_box_package);
                break;
            case OperationCode.k_exchange_collectitem:
                _account_package_string = (string)pOperationResponse.Parameters[(byte)ExchangeCollectItemResponseParam.CollectItemBox];
                // The exchange reply carries the collect item box as JSON in one parameter and the
                // coin value as a number in another; both are read before ServerAPI hears of the
                // result.
                Dictionary<string, uint> _collectitem_box_list = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_account_package_string);
                // The coins arrive as a signed long, because Photon serializes long rather than
                // ulong, and are reinterpreted as ulong; for example, -1 becomes
                // 18446744073709551615.
                ulong _exchange_coin = (ulong)(long)pOperationResponse.Parameters[(byte)ExchangeCollectItemResponseParam.Coin];
                ServerAPI.ExchangeCollectItemDone(_collectitem_box_list, _exchange_coin);
                break;
            case OperationCode.k_get_friend_list_package:
                _account_package_string = (string)pOperationResponse.Parameters[(byte)GetFriendListPackageResponseParam.FriendList];
                // Friend, invite and recommend maps are keyed by ulong; Newtonsoft.Json parses
                // these from the JSON object's string property names.
                Dictionary<ulong, FriendInfo> _friend_list_package = JsonConvert.DeserializeObject<Dictionary<ulong, FriendInfo>>(_account_package_string);
                ServerAPI.GetFriendListPackageDone(_friend_list_package);
                break;
            case OperationCode.k_get_invite_list_package:
                _account_package_string = (string)pOperationResponse.Parameters[(byte)GetInviteListPackageResponseParam.InviteList];
                // Invite entries use the same ulong-keyed form as the friend list, so a JSON key
                // such as "12" becomes the number 12.
                Dictionary<ulong, InviteInfo> _invite_list_package = JsonConvert.DeserializeObject<Dictionary<ulong, InviteInfo>>(_account_package_string);
                ServerAPI.GetInviteListPackageDone(_invite_list_package);
                break;
            case OperationCode.k_get_recommend_list_package:
                _account_package_string = (string)pOperationResponse.Parameters[(byte)GetRecommendListPackageResponseParam.RecommendList];
                // A property name in the JSON that does not parse as a ulong makes this call
                // throw, and GetRecommendListPackageDone is then not called.
                Dictionary<ulong, RecommendInfo> _recommend_list_package = JsonConvert.DeserializeObject<Dictionary<ulong, RecommendInfo>>(_account_package_string);
                ServerAPI.GetRecommendListPackageDone(_recommend_list_package);
                break;
            // These friend actions return no payload; only success is forwarded.
            case OperationCode.k_send_invite_friend_asking:
                ServerAPI.SendInviteFriendAskingDone();
                break;
            case OperationCode.k_accepte_invite_friend_asking:
                ServerAPI.AcceptInviteFriendAskingDone();
                break;
            case OperationCode.k_deny_invite_friend_asking:
                ServerAPI.DenyInviteFriendAskingDone();
                break;
            case OperationCode.k_delete_friend:
                ServerAPI.DeleteFriendDone();
                break;
            case OperationCode.k_gift_ap_to_friend:
                ServerAPI.GiftAPToFriendDone();
                break;
        }
    }

    public void OnReceiveOperationFail(OperationResponse pOperationResponse)
    {
        OperationCode _operationCode = (OperationCode)pOperationResponse.OperationCode;
        // ReturnCode is cast straight to ErrorCode, so a code the enum does not define passes
        // through as a bare number.
        ErrorCode _errorCoode = (ErrorCode)(pOperationResponse.ReturnCode);
        // Fail replies in this class read no parameters at all; each listed code forwards only the
        // error code to its matching ServerAPI Fail method, and unlisted codes are ignored.
        switch (_operationCode)
        {
            case OperationCode.k_get_client_account_package:
                ServerAPI.GetClientAccountPackageFail(_errorCoode);
                break;
            case OperationCode.k_get_today_awards:
                ServerAPI.GetTodayAwardsFail(_errorCoode);
                break;
            case OperationCode.k_get_skillcard_box_package:
                ServerAPI.GetSkillCardBoxPackageFail(_errorCoode);
                break;
            case OperationCode.k_use_skillcard:
                ServerAPI.UseSkillCardFail(_errorCoode);
                break;
            case OperationCode.k_get_collectitem_box_package:
                ServerAPI.GetCollectItemBoxPackageFail(_errorCoode);
                break;
            case OperationCode.k_exchange_collectitem:
                ServerAPI.ExchangeCollectItemFail(_errorCoode);
                break;
            case OperationCode.k_get_friend_list_package:
                ServerAPI.GetFriendListPackageFail(_errorCoode);
                break;
            case OperationCode.k_get_invite_list_package:
                ServerAPI.GetInviteListPackageFail(_errorCoode);
                break;
            case OperationCode.k_get_recommend_list_package:
                ServerAPI.GetRecommendListPackageFail(_errorCoode);
                break;
            case OperationCode.k_send_invite_friend_asking:
                ServerAPI.SendInviteFriendAskingFail(_errorCoode);
                break;
            case OperationCode.k_accepte_invite_friend_asking:
                ServerAPI.AcceptInviteFriendAskingFail(_errorCoode);
                break;
            case OperationCode.k_deny_invite_friend_asking:
                ServerAPI.DenyInviteFriendAskingFail(_errorCoode);
                break;
            case OperationCode.k_delete_friend:
                ServerAPI.DeleteFriendFail(_errorCoode);
                break;
            case OperationCode.k_gift_ap_to_friend:
                ServerAPI.GiftAPToFriendFail(_errorCoode);
                break;
        }
    }

    /// <summary>
    /// Every request puts the player serial number in parameter 0 as a long, matching the signed
    /// form that the responses use.
    /// </summary>
    public void GetClientAccountPackage(ulong pSerialNum)
    {
        // Every request method below follows one pattern: create the request, set its code, fill a
        // new parameter dictionary and send. Nothing waits for the reply; the outcome arrives
        // later through the two handlers above, matched only by operation code.
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_client_account_package;
        // A new dictionary is built for each request, so parameters from one call never carry into
        // the next.
        _operationRequest.Parameters = new Dictionary<byte, object>();
        // The cast from ulong to long keeps the bits, so values above long.MaxValue are sent as
        // negative numbers, and the receiver has to cast them back.
        _operationRequest.Parameters[(byte)GetClientAccountPackageRequestParam.SerialNum] = (long)pSerialNum;
        // The connector is reached through its singleton Instance, so the request goes out on the
        // one shared Photon link rather than on one owned by this component.
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// The matching reply carries both the award map and a refreshed account, as decoded in the
    /// k_get_today_awards case.
    /// </summary>
    public void GetTodayAwards(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_today_awards;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GetTodayAwardsRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// The reply is decoded in the k_get_skillcard_box_package case into a string-to-uint map.
    /// </summary>
    public void GetSkillCardBoxPackage(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_skillcard_box_package;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GetSkillCardBoxPackageRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// The skill card key is sent as given, with no check here for null or empty.
    /// </summary>
    public void UseSkillCard(ulong pSerialNum, string pSkillCardKey)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_use_skillcard;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        // Parameters use raw indexes 0 and 1 instead of a named request enum, so their order must
        // stay in step with what the server reads for this code.
        _operationRequest.Parameters[(byte)0] = (long)pSerialNum;
        _operationRequest.Parameters[(byte)1] = pSkillCardKey;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void GetCollectItemBoxPackage(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_collectitem_box_package;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GetCollectItemBoxPackageRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// A successful exchange returns both the collect item box and a coin value, which the
    /// k_exchange_collectitem case converts back from long to ulong.
    /// </summary>
    public void ExchangeCollectItem(ulong pSerialNum, string pExchangeKey)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_exchange_collectitem;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)ExchangeCollectItemRequestParam.SerialNum] = (long)pSerialNum;
        // The exchange key is a plain string parameter, unlike the serial number, which is
        // reinterpreted as long.
        _operationRequest.Parameters[(byte)ExchangeCollectItemRequestParam.ExchangeKey] = pExchangeKey;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// The friend list reply is a JSON map keyed by ulong, as decoded in the
    /// k_get_friend_list_package case.
    /// </summary>
    public void GetFriendListPackage(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_friend_list_package;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GetFriendListPackageRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void GetInviteListPackage(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_invite_list_package;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GetInviteListPackageRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void GetRecommendListPackage(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_recommend_list_package;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GetRecommendListPackageRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void SendInviteFriendAsking(ulong pSerialNum, ulong pSendInviteSN)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_send_invite_friend_asking;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        // This method uses raw indexes 0 and 1, while the accept, deny, delete and gift methods
        // below use named request enum members for the same two serial numbers.
        _operationRequest.Parameters[(byte)0] = (long)pSerialNum;
        // The second serial number goes in parameter 1 and uses the same ulong-to-long bit
        // reinterpretation as parameter 0.
        _operationRequest.Parameters[(byte)1] = (long)pSendInviteSN;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// Accept, deny, delete and gift each send two serial numbers and get back a reply with no
    /// payload, so only success or an error code reaches ServerAPI.
    /// </summary>
    public void AcceptInviteFriendAsking(ulong pSerialNum, ulong pAcceptInviteSN)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_accepte_invite_friend_asking;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)AcceptInviteFriendAskingRequestParam.SerialNum] = (long)pSerialNum;
        // Both serial numbers go through the same ulong-to-long reinterpretation; for example,
        // 9223372036854775808 is sent as -9223372036854775808.
        _operationRequest.Parameters[(byte)AcceptInviteFriendAskingRequestParam.AcceptInviteSN] = (long)pAcceptInviteSN;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void DenyInviteFriendAsking(ulong pSerialNum, ulong pDenyInviteSN)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_deny_invite_friend_asking;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)DenyInviteFriendAskingRequestParam.SerialNum] = (long)pSerialNum;
        _operationRequest.Parameters[(byte)DenyInviteFriendAskingRequestParam.DenyInviteSN] = (long)pDenyInviteSN;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void DeleteFriend(ulong pSerialNum, ulong pFriendSN)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_delete_friend;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)DeleteFriendRequestParam.SerialNum] = (long)pSerialNum;
        _operationRequest.Parameters[(byte)DeleteFriendRequestParam.FriendSN] = (long)pFriendSN;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void GiftAPToFriend(ulong pSerialNum, ulong pFriendSN)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_gift_ap_to_friend;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GiftAPToFriendRequestParam.SerialNum] = (long)pSerialNum;
        // The matching k_gift_ap_to_friend reply carries nothing, so its Done call only signals
        // success.
        _operationRequest.Parameters[(byte)GiftAPToFriendRequestParam.FriendSN] = (long)pFriendSN;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }
}
