/*
 * Builds store requests for the server and routes their replies. Each request method sends an
 * OperationRequest with the serial number and its own parameters through ServerConnector, and the
 * two receive methods dispatch on the operation code to ServerAPI success or failure callbacks.
 * Store items and awards come back as JSON dictionaries keyed by string.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GMProtocol;
using GMProtocol.DataType;

using Newtonsoft.Json;

public class ServerStore : MonoBehaviour {

    public void OnReceiveOperationDone(OperationResponse pOperationResponse) {
		
		OperationCode code = (OperationCode)pOperationResponse.OperationCode;
        
		switch (code) {

            case OperationCode.GetPayStore: {

                string sStoreItemsJson = (string)pOperationResponse.Parameters[(byte)Parameter.SStoreItemsJson];
                // Json.NET maps each JSON property to a StoreItem; a JSON null here yields a null
                // dictionary.
                Dictionary<string, StoreItem> tStoreItemDict = JsonConvert.DeserializeObject<Dictionary<string, StoreItem>>(sStoreItemsJson);
                
                ServerAPI.GetPayStoreDone(tStoreItemDict);
                break;
            }

            case OperationCode.BuyStoreItem: {

                string tAwardsJson = (string)pOperationResponse.Parameters[(byte)Parameter.AwardsJson];
                // Awards are parsed the same way, into one Awards value per key.
                Dictionary<string, Awards> tAwardsDict = JsonConvert.DeserializeObject<Dictionary<string, Awards>>(tAwardsJson);

                ServerAPI.BuyStoreItemDone(tAwardsDict);
                break;
            }
            
            case OperationCode.GetStoreItemBoughtRecord: {

                // The count arrives boxed as int and is then converted, so a negative count would
                // wrap to a large uint.
                uint tBoughtCount = (uint)(int)pOperationResponse.Parameters[(byte)Parameter.BoughtCount];
                ServerAPI.GetStoreItemBoughtRecordDone(tBoughtCount);
                break;
            }
        }
    }

    public void OnReceiveOperationFail(OperationResponse pOperationResponse) {
		
		OperationCode code = (OperationCode)pOperationResponse.OperationCode;
		// All three operations take their failure reason from ReturnCode.
		ErrorCode errorCode = (ErrorCode)pOperationResponse.ReturnCode;

        switch (code) {

            case OperationCode.GetPayStore: {

                ServerAPI.GetPayStoreFail(errorCode);
                break;
            }

            case OperationCode.BuyStoreItem: {

                ServerAPI.BuyStoreItemFail(errorCode);
                break;
            }

            case OperationCode.GetStoreItemBoughtRecord: {

                ServerAPI.GetStoreItemBoughtRecordFail(errorCode);
                break;
            }
        }
    }

    public void GetPayStore(ulong pSerialNum) {
		
		OperationRequest tRequest = new OperationRequest();
		tRequest.OperationCode = (byte)OperationCode.GetPayStore;
		tRequest.Parameters = new Dictionary<byte, object>();
		// Every store request starts with the serial number cast to long, like the stage requests.
		tRequest.Parameters[(byte)Parameter.SerialNum] = (long)pSerialNum;

        Singleton<ServerConnector>.Instance.SendOperationRequest(tRequest);
    }

    public void BuyStoreItem(ulong pSerialNum, string pReceipt, string pStoreItemKey) {
		
		OperationRequest tRequest = new OperationRequest();
		tRequest.OperationCode = (byte)OperationCode.BuyStoreItem;
		tRequest.Parameters = new Dictionary<byte, object>();
		tRequest.Parameters[(byte)Parameter.SerialNum] = (long)pSerialNum;

        // The receipt and item key are passed through as given; nothing here checks them.
        tRequest.Parameters[(byte)Parameter.Receipt] = pReceipt;
        tRequest.Parameters[(byte)Parameter.StoreItemKey] = pStoreItemKey;

        Singleton<ServerConnector>.Instance.SendOperationRequest(tRequest);
    }

    public void GetStoreItemBoughtRecord(ulong pSerialNum, string pStoreItemKey) {
		
		OperationRequest tRequest = new OperationRequest();
		tRequest.OperationCode = (byte)OperationCode.GetStoreItemBoughtRecord;
		tRequest.Parameters = new Dictionary<byte, object>();
		tRequest.Parameters[(byte)Parameter.SerialNum] = (long)pSerialNum;

        // Asks for the bought count of one item key; the reply arrives in the BoughtCount
        // parameter.
        tRequest.Parameters[(byte)Parameter.StoreItemKey] = pStoreItemKey;

        Singleton<ServerConnector>.Instance.SendOperationRequest(tRequest);
    }
}
