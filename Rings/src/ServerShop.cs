/*
 * Builds shop requests for player faces and skill cards and turns their replies into ServerAPI
 * calls. Each request carries the serial number as a long plus, for exchanges, a face key or a
 * JSON-encoded purchase map, and goes out through the ServerConnector singleton. Replies are
 * decoded from JSON into string-keyed maps: ShopItem values for listings, uint values for owned or
 * bought items. The skill card exchange is the one operation here whose failure reply also carries
 * data.
 */
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GMProtocol;
using GMProtocol.DataType;
using Newtonsoft.Json;

/// <summary>
/// Handles shop operations; like ServerPlayer, it sees every response and acts only on the codes
/// listed in its switch.
/// </summary>
public class ServerShop : UnityEngine.MonoBehaviour
{
    public void OnReceiveOperationDone(OperationResponse pOperationResponse)
    {
        OperationCode _operationCode = (OperationCode)pOperationResponse.OperationCode;

        switch (_operationCode)
        {
            case OperationCode.k_get_playerface_shop:
                string _get_playerface_shop_string = (string)pOperationResponse.Parameters[(byte)GetPlayerFaceShopResponseParam.PlayerFaceShop];
                // Listings map a string key to a ShopItem; the face shop and the skill card shop
                // share this shape but are read through different parameter enums.
                Dictionary<string, ShopItem> _playerface_shop_list = JsonConvert.DeserializeObject<Dictionary<string, ShopItem>>(_get_playerface_shop_string);
                ServerAPI.GetPlayerFaceShopDone(_playerface_shop_list);
                break;
            case OperationCode.k_exchange_playerface:
                // Unlike the other replies, this one puts a plain key string in parameter 0 and
                // the JSON map in parameter 1.
                string _exchange_playerface_key = (string)pOperationResponse.Parameters[(byte)ExchangePlayerFaceResponseParam.BuyPlayerFaceKey];
                string _exchange_playerface_list_string = (string)pOperationResponse.Parameters[(byte)ExchangePlayerFaceResponseParam.PlayerFaceOwned];
                Dictionary<string, uint> _exchange_playerface_list = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_exchange_playerface_list_string);
                // The key string and the owned-face map are forwarded together; a missing
                // PlayerFaceOwned parameter throws before ServerAPI is called, so the key alone is
                // never reported.
                ServerAPI.ExchangePlayerFaceDone(_exchange_playerface_key, _exchange_playerface_list);
                break;
            case OperationCode.k_get_skillcard_shop:
                string _get_skillcard_shop_string = (string)pOperationResponse.Parameters[(byte)GetSkillCardShopResponseParam.SkillCardShop];
                Dictionary<string, ShopItem> _skillcard_shop_list = JsonConvert.DeserializeObject<Dictionary<string, ShopItem>>(_get_skillcard_shop_string);
                ServerAPI.GetSkillCardShopDone(_skillcard_shop_list);
                break;
            case OperationCode.k_exchange_skillcard:
                string _exchange_skillcard_list_string = (string)pOperationResponse.Parameters[(byte)ExchangeSkillCardResponseParam.BuySkillCardList];
                // The bought cards come back in parameter 0 as a string-to-uint map.
                Dictionary<string, uint> _buy_skillcard_list = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_exchange_skillcard_list_string);
                // A successful skill card purchase also returns the whole skill card box in
                // parameter 1.
                string _exchange_skillcard_box_string = (string)pOperationResponse.Parameters[(byte)ExchangeSkillCardResponseParam.SkillCardBox];
                Dictionary<string, uint> _skillcard_box = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_exchange_skillcard_box_string);

                // Both maps must parse before ExchangeSkillCardDone is called; ServerAPI receives
                // the bought cards and the full box together.
                ServerAPI.ExchangeSkillCardDone(_buy_skillcard_list, _skillcard_box);
                break;
        }
    }

    public void OnReceiveOperationFail(OperationResponse pOperationResponse)
    {
        OperationCode _operationCode = (OperationCode)pOperationResponse.OperationCode;
        // Only the skill card exchange reads parameters below; the other three failures forward
        // just this error code.
        ErrorCode _errorCoode = (ErrorCode)(pOperationResponse.ReturnCode);
        switch (_operationCode)
        {
            case OperationCode.k_get_playerface_shop:
                ServerAPI.GetPlayerFaceShopFail(_errorCoode);
                break;
            case OperationCode.k_exchange_playerface:
                ServerAPI.ExchangePlayerFaceFail(_errorCoode);
                break;
            case OperationCode.k_get_skillcard_shop:
                ServerAPI.GetSkillCardShopFail(_errorCoode);
                break;
            case OperationCode.k_exchange_skillcard:
                // A failed skill card purchase still carries the refused cards, in parameter 0; a
                // failure without that parameter throws here.
                string _exchange_skillcard_fail_list_string = (string)pOperationResponse.Parameters[(byte)ExchangeSkillCardFailResponseParam.FailSkillCardList];
                Dictionary<string, uint> _fail_skillcard_list = JsonConvert.DeserializeObject<Dictionary<string, uint>>(_exchange_skillcard_fail_list_string);
                ServerAPI.ExchangeSkillCardFail(_errorCoode, _fail_skillcard_list);
                break;
        }
    }

    public void GetPlayerFaceShop(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_playerface_shop;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        // The serial number is reinterpreted as long; for example, ulong.MaxValue is sent as -1.
        _operationRequest.Parameters[(byte)GetPlayerFaceShopRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void ExchangePlayerFace(ulong pSerialNum, string pBuyFaceKey)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_exchange_playerface;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)ExchangePlayerFaceRequestParam.SerialNum] = (long)pSerialNum;
        // The face key is sent as a plain string, and the exchange reply returns a key under a
        // parameter of the same name.
        _operationRequest.Parameters[(byte)ExchangePlayerFaceRequestParam.BuyPlayerFaceKey] = pBuyFaceKey;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void GetSkillCardShop(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_get_skillcard_shop;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)GetSkillCardShopRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// A success reply to this request returns the bought cards and the full box; a failure returns
    /// the error code with the refused cards.
    /// </summary>
    public void ExchangeSkillCard(ulong pSerialNum, Dictionary<string, uint> pBuySkillCardList)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_exchange_skillcard;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)ExchangeSkillCardRequestParam.SerialNum] = (long)pSerialNum;
        // The purchase map is sent as a JSON string, the same form the server uses in its replies,
        // rather than as a Photon dictionary.
        _operationRequest.Parameters[(byte)ExchangeSkillCardRequestParam.BuySkillCardList] =JsonConvert.SerializeObject(pBuySkillCardList);
        // A map holding key "a" with value 2 travels as the string {"a":2}, an empty map as {},
        // and a null map as the text null.
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }
}
