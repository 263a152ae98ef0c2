using System.Collections.Generic;
using ExitGames.Client.Photon;
using GMProtocol;
using GMProtocol.DataType;

/// <summary>
/// Handles login and account operations; like ServerPlayer, it sees every response and acts only
/// on the codes listed in its switch. The login result itself arrives as an event (ServerBroadcast).
/// </summary>
public class ServerAccount : UnityEngine.MonoBehaviour
{
    /// <summary>
    /// Operations not listed here are ignored by this component. The same response is also offered
    /// to the other components.
    /// </summary>
    public void OnReceiveOperationDone(OperationResponse pOperationResponse)
    {
        // The byte operation code is read as OperationCode. A code with no matching case simply
        // falls through.
        OperationCode _operationCode = (OperationCode)pOperationResponse.OperationCode;

        switch (_operationCode)
        {
            case OperationCode.k_online_change_name:
                ServerAPI.OnlineChangeNameDone();
                break;
            case OperationCode.k_online_change_facetype:
                ServerAPI.OnlineChangeFaceTypeDone();
                break;
            case OperationCode.k_online_change_email:
                ServerAPI.OnlineChangeEmailDone();
                break;
            case OperationCode.k_online_change_email_verify:
                ServerAPI.OnlineChangeEmailVerifyDone();
                break;
            case OperationCode.k_online_change_password:
                ServerAPI.OnlineChangePasswordDone();
                break;
            case OperationCode.k_online_change_password_verify:
                ServerAPI.OnlineChangePasswordVerifyDone();
                break;
            case OperationCode.k_online_guest_bind_password:
                ServerAPI.OnlineGuestBindPasswordDone();
                break;
            case OperationCode.k_send_game_support_mail:
                ServerAPI.SendGameSupportMailDone();
                break;
        }
    }

    public void OnReceiveOperationFail(OperationResponse pOperationResponse)
    {
        OperationCode _operationCode = (OperationCode)pOperationResponse.OperationCode;
        // This only sees nonzero ReturnCodes, because PhotonService routes 0 to Done. The code is
        // read as an ErrorCode.
        ErrorCode _errorCoode = (ErrorCode)(pOperationResponse.ReturnCode);
        switch (_operationCode)
        {
            // Login failures come back as operation responses here. A successful login is reported
            // through an event instead.
            case OperationCode.k_password_login:
            case OperationCode.k_guest_login:
            case OperationCode.k_online_change_name:
            case OperationCode.k_online_change_facetype:
            case OperationCode.k_online_change_email:
            case OperationCode.k_online_change_email_verify:
            case OperationCode.k_online_change_password:
            case OperationCode.k_online_change_password_verify:
            case OperationCode.k_online_guest_bind_password:
            case OperationCode.k_send_game_support_mail:
                ServerAPI.AccountOperationFail(_errorCoode);
                break;
        }
    }

    /// <summary>
    /// There is no request enum for the password login: the email is at key 0 and the password at
    /// key 1.
    /// </summary>
    public void PasswordLogin(string pEmail, string pPassword)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_password_login;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)0] = pEmail;
        _operationRequest.Parameters[(byte)1] = pPassword;
        // Every request goes through the ServerConnector singleton, which must already be
        // connected.
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void GuestLogin(ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_guest_login;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        // Photon cannot send unsigned types, so the serial goes as long. The bits are kept, and a
        // serial above 9223372036854775807 arrives as a negative number.
        _operationRequest.Parameters[(byte)GuestLoginRequestParam.LoginSerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void OnlineChangeName(ulong pSerialNum, string pNewName)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_online_change_name;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)OnlineChangeNameRequestParam.SerialNum] = (long)pSerialNum;
        _operationRequest.Parameters[(byte)OnlineChangeNameRequestParam.NewName] = pNewName;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void OnlineChangeFaceType(ulong pSerialNum, ushort pNewFaceType)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_online_change_facetype;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)OnlineChangeFaceTypeRequestParam.SerialNum] = (long)pSerialNum;
        // The face type goes as short, with the bits kept. A value above 32767 arrives negative:
        // 40000 becomes -25536.
        _operationRequest.Parameters[(byte)OnlineChangeFaceTypeRequestParam.NewFaceType] = (short)pNewFaceType;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void OnlineChangeEmail(LanguageType pLanguage, ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_online_change_email;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        // The language is sent as its byte value.
        _operationRequest.Parameters[(byte)OnlineChangeEmailRequestParam.Language] = (byte)pLanguage;
        _operationRequest.Parameters[(byte)OnlineChangeEmailRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void OnlineChangeEmailVerify(LanguageType pLanguage, ulong pSerialNum, string pVerificationCode, string pNewEmail)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_online_change_email_verify;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        // All four parameters are sent in the same request. Each one's key comes from its request
        // enum.
        _operationRequest.Parameters[(byte)OnlineChangeEmailVerifyRequestParam.Language] = (byte)pLanguage;
        _operationRequest.Parameters[(byte)OnlineChangeEmailVerifyRequestParam.SerialNum] = (long)pSerialNum;
        _operationRequest.Parameters[(byte)OnlineChangeEmailVerifyRequestParam.VerificationCode] = pVerificationCode;
        _operationRequest.Parameters[(byte)OnlineChangeEmailVerifyRequestParam.NewEmail] = pNewEmail;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void OnlineChangePassword(LanguageType pLanguage, ulong pSerialNum)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_online_change_password;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)OnlineChangePasswordRequestParam.Language] = (byte)pLanguage;
        _operationRequest.Parameters[(byte)OnlineChangePasswordRequestParam.SerialNum] = (long)pSerialNum;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void OnlineChangePasswordVerify(LanguageType pLanguage, ulong pSerialNum, string pVerificationCode, string pNewPassword)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_online_change_password_verify;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)OnlineChangePasswordVerifyRequestParam.Language] = (byte)pLanguage;
        _operationRequest.Parameters[(byte)OnlineChangePasswordVerifyRequestParam.SerialNum] = (long)pSerialNum;
        _operationRequest.Parameters[(byte)OnlineChangePasswordVerifyRequestParam.VerificationCode] = pVerificationCode;
        _operationRequest.Parameters[(byte)OnlineChangePasswordVerifyRequestParam.NewPassword] = pNewPassword;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    public void OnlineGuestBindPassword(ulong pSerialNum, string pEmail, string pPassword)
    {
        OperationRequest _operationRequest = new OperationRequest();
        // The email and password go together with the guest serial in a single request.
        _operationRequest.OperationCode = (byte)OperationCode.k_online_guest_bind_password;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)OnlineGuestBindPasswordRequestParam.SerialNum] = (long)pSerialNum;
        _operationRequest.Parameters[(byte)OnlineGuestBindPasswordRequestParam.Email] = pEmail;
        _operationRequest.Parameters[(byte)OnlineGuestBindPasswordRequestParam.Password] = pPassword;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }

    /// <summary>
    /// There is no request enum for the support mail: email at key 0, subject at 1, description at 2.
    /// </summary>
    public void SendGameSupportMail(string pEmail, string pSubject, string pDescription)
    {
        OperationRequest _operationRequest = new OperationRequest();
        _operationRequest.OperationCode = (byte)OperationCode.k_send_game_support_mail;
        _operationRequest.Parameters = new Dictionary<byte, object>();
        _operationRequest.Parameters[(byte)0] = pEmail;
        _operationRequest.Parameters[(byte)1] = pSubject;
        _operationRequest.Parameters[(byte)2] = pDescription;
        Singleton<ServerConnector>.Instance.SendOperationRequest(_operationRequest);
    }
}
