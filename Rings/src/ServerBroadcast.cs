using ExitGames.Client.Photon;
using GMProtocol;

/// <summary>
/// Routes the server's events to ServerAPI: the login result, and the friend results that another
/// player's action sends to this one.
/// </summary>
public class ServerBroadcast : UnityEngine.MonoBehaviour
{
    public void OnReceiveEvent(EventData pEventData)
    {
        switch ((EventCode)pEventData.Code)
        {
            case EventCode.LoginClientAccountResult:
                ErrorCode _login_error = (ErrorCode)(byte)pEventData.Parameters[(byte)LoginClientAccountResultParam.ErrorCode];
                // The serial number travels as long, like every serial number in requests.
                ulong _login_serial_num = (ulong)(long)pEventData.Parameters[(byte)LoginClientAccountResultParam.SerialNum];
                ServerAPI.LoginClientAccountResult(_login_error, _login_serial_num);
                break;
            case EventCode.AcceptInviteFriendAskingResult:
            case EventCode.DenyInviteFriendAskingResult:
            case EventCode.DeleteFriendResult:
            case EventCode.GiftAPToFriendResult:
                // Every friend result enum keeps ErrorCode at key 0.
                ServerAPI.FriendResult((ErrorCode)(byte)pEventData.Parameters[(byte)0]);
                break;
        }
    }
}
