/*
 * Builds stage requests for the server and routes their replies. EnterStage, StagePassed and
 * StageFailed each fill a Photon OperationRequest keyed by parameter codes and send it through the
 * shared ServerConnector. Replies come back through OnReceiveOperationDone or
 * OnReceiveOperationFail, which unpack the parameters and forward them to the matching ServerAPI
 * callback. Operation codes not listed in a switch are ignored.
 */
using UnityEngine;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using GMProtocol;
using GMProtocol.DataType;
using Newtonsoft.Json;

public class ServerStage : MonoBehaviour {

    public void OnReceiveOperationDone(OperationResponse pOperationResponse) {
		
		OperationCode code = (OperationCode)pOperationResponse.OperationCode;
        
		switch (code) {

            case OperationCode.EnterStage: {

                // Unboxing needs the exact boxed type, so a parameter arriving as a different type
                // throws InvalidCastException here.
                byte tStatus = (byte)pOperationResponse.Parameters[(byte)Parameter.Status];
                // The boxed value is unboxed as short and then converted to ushort; a reply of -1
                // would become 65535.
                ushort tActionPoint = (ushort)(short)pOperationResponse.Parameters[(byte)Parameter.ActionPoint];
                byte tStagePlayTime = (byte)pOperationResponse.Parameters[(byte)Parameter.StagePlayTime];

                ServerAPI.EnterStageDone(tStatus, tActionPoint, tStagePlayTime);
                break;
            }

            case OperationCode.StagePassed: {

                byte tStatus = (byte)pOperationResponse.Parameters[(byte)Parameter.Status];
                // Same pattern from int to uint: unbox as int, then convert, so a negative total
                // wraps to a large value.
                uint tExpTotal = (uint)(int)pOperationResponse.Parameters[(byte)Parameter.ExpTotal];

                string tCollectItemJson = (string)pOperationResponse.Parameters[(byte)Parameter.CollectItemJson];
                // The collected items arrive as a JSON object of string keys to counts; for
                // example {"a":3} gives one entry with value 3.
                Dictionary<string, uint> tCollectItemDict = JsonConvert.DeserializeObject<Dictionary<string, uint>>(tCollectItemJson);

                ServerAPI.StagePassedDone(tStatus, tExpTotal, tCollectItemDict);
                break;
            }

            case OperationCode.StageFailed: {

                byte tStatus = (byte)pOperationResponse.Parameters[(byte)Parameter.Status];

                ServerAPI.StageFailedDone(tStatus);
                break;
            }
        }
    }

    public void OnReceiveOperationFail(OperationResponse pOperationResponse) {
		
		OperationCode code = (OperationCode)pOperationResponse.OperationCode;
		// The failure reason comes from the response's ReturnCode, not from its parameters.
		ErrorCode errorCode = (ErrorCode)pOperationResponse.ReturnCode;

        switch (code) {

            case OperationCode.EnterStage: {

                ServerAPI.EnterStageFail(errorCode);
                break;
            }

            case OperationCode.StagePassed: {

                ServerAPI.StagePassedFail(errorCode);
                break;
            }

            case OperationCode.StageFailed: {

                ServerAPI.StageFailedFail(errorCode);
                break;
            }
        }
    }

    public void EnterStage(ulong pSerialNum, string pPlanetID, string pCountryID, string pStateID, string pStageID) {
		
		OperationRequest tRequest = new OperationRequest();
		tRequest.OperationCode = (byte)OperationCode.EnterStage;
		tRequest.Parameters = new Dictionary<byte, object>();
		// The unsigned serial is sent as long; in the default unchecked context values above
		// long.MaxValue turn negative.
		tRequest.Parameters[(byte)Parameter.SerialNum] = (long)pSerialNum;

        tRequest.Parameters[(byte)Parameter.PlanetID] = pPlanetID;
        tRequest.Parameters[(byte)Parameter.CountryID] = pCountryID;
        tRequest.Parameters[(byte)Parameter.StateID] = pStateID;
        tRequest.Parameters[(byte)Parameter.StageID] = pStageID;

        Singleton<ServerConnector>.Instance.SendOperationRequest(tRequest);
    }

    public void StagePassed(ulong pSerialNum, Dictionary<string, uint> pGetCollectItem, uint pStageLastSec) {
		
		OperationRequest tRequest = new OperationRequest();
		tRequest.OperationCode = (byte)OperationCode.StagePassed;
		tRequest.Parameters = new Dictionary<byte, object>();
		tRequest.Parameters[(byte)Parameter.SerialNum] = (long)pSerialNum;

        // The items travel as one JSON string, the same form the reply to this request is parsed
        // from.
        string tCollectItemJson = JsonConvert.SerializeObject(pGetCollectItem);
        tRequest.Parameters[(byte)Parameter.CollectItemJson] = tCollectItemJson;

        // The seconds are sent as int, so the value must stay below 2^31 to arrive positive.
        tRequest.Parameters[(byte)Parameter.StageLastSec] = (int)pStageLastSec;

        Singleton<ServerConnector>.Instance.SendOperationRequest(tRequest);
    }

    public void StageFailed(ulong pSerialNum) {
		
		OperationRequest tRequest = new OperationRequest();
		tRequest.OperationCode = (byte)OperationCode.StageFailed;
		tRequest.Parameters = new Dictionary<byte, object>();
		tRequest.Parameters[(byte)Parameter.SerialNum] = (long)pSerialNum;

        Singleton<ServerConnector>.Instance.SendOperationRequest(tRequest);
    }
}
