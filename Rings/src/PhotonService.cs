/*
 * Turns the Photon client peer into C# events for the rest of the client. Requests go out through
 * SendOperationRequest. Replies, events and connection changes come back through the
 * IPhotonPeerListener methods, which the peer calls while Run is pumping it. Code that wants them
 * subscribes to the events; if nothing is subscribed, a reply or event is dropped.
 */
using System;
using ExitGames.Client.Photon;

/// <summary>
/// Wraps the PhotonPeer: connection changes become OnConnectionConnect and OnConnectionDisconnect,
/// replies with ReturnCode 0 OnReceiveOperationDone and any other OnReceiveOperationFail.
/// Callbacks run inside Run.
/// </summary>
public class PhotonService : IPhotonPeerListener
{
    public event Action OnConnectionConnect;
    public event Action OnConnectionDisconnect;
    public event Action<OperationResponse> OnReceiveOperationDone;
    public event Action<OperationResponse> OnReceiveOperationFail;
    public event Action<EventData> OnReceiveEvent;

    private PhotonPeer _peer;

    public PhotonService()
    {
        _peer = new PhotonPeer(this, ConnectionProtocol.Tcp);
    }

    public void Connect(string pIP, int pPort, string pServerName)
    {
        // Address and port are joined as "ip:port" for the TCP peer made in the constructor.
        _peer.Connect(pIP + ":" + pPort, pServerName);
    }

    public void Disconnect()
    {
        _peer.Disconnect();
    }

    public void Run()
    {
        _peer.Service();
    }

    public void SendOperationRequest(OperationRequest pOperationRequest)
    {
        // Each request is sent reliable, on channel 0, unencrypted.
        _peer.OpCustom(pOperationRequest, true, 0, false);
    }

    public void OnStatusChanged(StatusCode pStatusCode)
    {
        // Every status other than Connect, warnings included, is reported as a disconnect.
        if (pStatusCode == StatusCode.Connect)
        {
            if (OnConnectionConnect != null) OnConnectionConnect();
        }
        else if (OnConnectionDisconnect != null)
        {
            OnConnectionDisconnect();
        }
    }

    public void OnOperationResponse(OperationResponse pOperationResponse)
    {
        // For example, ReturnCode 0 goes to Done and ReturnCode 3 goes to Fail; the whole response
        // is passed on either way.
        Action<OperationResponse> _handler = pOperationResponse.ReturnCode == 0 ? OnReceiveOperationDone : OnReceiveOperationFail;
        if (_handler != null) _handler(pOperationResponse);
    }

    public void OnEvent(EventData pEventData)
    {
        if (OnReceiveEvent != null) OnReceiveEvent(pEventData);
    }
}
