using System;
using UnityEngine;
using ExitGames.Client.Photon;
using GMProtocol;
using GMProtocol.DataType;


/// <summary>
/// Owns one PhotonService, adds six handler components to its own GameObject in Awake and wires
/// them to the service's events, pumps the service each frame, and after a disconnect it did not
/// ask for reconnects, announcing the start through OnReConnect and the outcome through
/// OnReConnectFinished.
/// </summary>
public class ServerConnector : Singleton<ServerConnector>
{
    //正式大StarWarServer(IP不要改,port不要改)
    // The settings RINGS_SERVER_IP and RINGS_SERVER_PORT point the client at another server.
    static private readonly string SERVER_IP = Environment.GetEnvironmentVariable("RINGS_SERVER_IP") ?? "203.0.113.10";
    /// <summary>
    /// int.Parse throws a FormatException while the type is initialized if RINGS_SERVER_PORT is set
    /// but is not an integer; when it is unset the default port is used.
    /// </summary>
    static private readonly int SERVER_PORT = int.Parse(Environment.GetEnvironmentVariable("RINGS_SERVER_PORT") ?? "5055");
    static private readonly string SERVER_NAME = "Server";

    public event Action OnReConnect
    {
        add
        {
            // Removing before adding makes subscription idempotent: adding the same handler twice
            // leaves a single copy, so it runs once per reconnect.
            _onReConnect -= value; _onReConnect += value;
        }
        remove
        {
            _onReConnect -= value;
        }
    }

    /// <summary>
    /// Same single-subscription rule as OnReConnect; subscribers get true when the reconnect's
    /// connection succeeds and false when a disconnect callback arrives first.
    /// </summary>
    public event Action<bool> OnReConnectFinished
    {
        add
        {
            _onReConnectFinished -= value; _onReConnectFinished += value;
        }
        remove
        {
            _onReConnectFinished -= value;
        }
    }

    /// <summary>
    /// The public events have custom accessors, so these private events hold the delegates, and
    /// ReConnect and NotifyReConnectFinishedIfNeeded invoke them directly.
    /// </summary>
    private event Action _onReConnect;

    private event Action<bool> _onReConnectFinished;

    /// <summary>
    /// The one connection shared by every handler component; it is created in Awake, so every other
    /// member depends on Awake having run.
    /// </summary>
    private PhotonService _photonService;
    /// <summary>
    /// All six components are added in Awake; the five request handlers share the same done and
    /// fail events, so every operation response reaches all five, while ServerBroadcast receives
    /// only events.
    /// </summary>
    public ServerBroadcast ComServerBroadcast;
    public ServerAccount ComServerAccount;
    public ServerPlayer ComServerPlayer;
    public ServerShop ComServerShop;
    public ServerStore ComServerStore;
    public ServerStage ComServerStage;

    public bool IsServerConnected
    {
        get
        {
            return _isServerConnected;
        }
        private set
        {
            _isServerConnected = value;
            // Every assignment, true or false, passes through the reconnect check, so a pending
            // reconnect is reported once, by whichever connect or disconnect callback comes next.
            NotifyReConnectFinishedIfNeeded(_isServerConnected);
        }
    }

    private bool _isServerConnected;
    /// <summary>
    /// Raised by ReConnect and cleared once reported; it marks the next connection state change as
    /// the result of a reconnect attempt.
    /// </summary>
    private bool IsServerReConnected;
    /// <summary>
    /// Set by ServerDisconnect and cleared by ServerConnect; while it is set, a disconnect callback
    /// does not start ReConnect.
    /// </summary>
    private bool IsServerDisconnecting;

    void Awake()
    {
        _photonService = new PhotonService();
        ComServerBroadcast = gameObject.AddComponent<ServerBroadcast>();
        if (ComServerBroadcast != null)
        {
            // Removing first keeps the subscription from doubling if the handler is already
            // attached, so each event is handled once; the same pattern is used for every
            // subscription below.
            _photonService.OnReceiveEvent -= ComServerBroadcast.OnReceiveEvent;
            _photonService.OnReceiveEvent += ComServerBroadcast.OnReceiveEvent;
        }

        ComServerAccount = gameObject.AddComponent<ServerAccount>();
        if (ComServerAccount != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerAccount.OnReceiveOperationDone;
            _photonService.OnReceiveOperationDone += ComServerAccount.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerAccount.OnReceiveOperationFail;
            _photonService.OnReceiveOperationFail += ComServerAccount.OnReceiveOperationFail;
        }

        ComServerPlayer = gameObject.AddComponent<ServerPlayer>();
        if (ComServerPlayer != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerPlayer.OnReceiveOperationDone;
            _photonService.OnReceiveOperationDone += ComServerPlayer.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerPlayer.OnReceiveOperationFail;
            _photonService.OnReceiveOperationFail += ComServerPlayer.OnReceiveOperationFail;
        }

        ComServerShop = gameObject.AddComponent<ServerShop>();
        if (ComServerShop != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerShop.OnReceiveOperationDone;
            _photonService.OnReceiveOperationDone += ComServerShop.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerShop.OnReceiveOperationFail;
            _photonService.OnReceiveOperationFail += ComServerShop.OnReceiveOperationFail;
        }

        ComServerStore = gameObject.AddComponent<ServerStore>();
        if (ComServerStore != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerStore.OnReceiveOperationDone;
            _photonService.OnReceiveOperationDone += ComServerStore.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerStore.OnReceiveOperationFail;
            _photonService.OnReceiveOperationFail += ComServerStore.OnReceiveOperationFail;
        }

        ComServerStage = gameObject.AddComponent<ServerStage>();
        if (ComServerStage != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerStage.OnReceiveOperationDone;
            _photonService.OnReceiveOperationDone += ComServerStage.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerStage.OnReceiveOperationFail;
            _photonService.OnReceiveOperationFail += ComServerStage.OnReceiveOperationFail;
        }

        gameObject.AddComponent<ServerAutoReLoginProcessor>();

        _photonService.OnConnectionConnect -= onConnectionConnect;
        _photonService.OnConnectionConnect += onConnectionConnect;
        _photonService.OnConnectionDisconnect -= onConnectionDisconnect;
        _photonService.OnConnectionDisconnect += onConnectionDisconnect;
    }

    void Update()
    {
        // Called once per frame on Unity's main thread, so whatever PhotonService processes in Run
        // happens at frame rate.
        _photonService.Run();
    }

    void OnDestroy()
    {
        base.OnDestroy();
        if (ComServerBroadcast != null)
        {
            _photonService.OnReceiveEvent -= ComServerBroadcast.OnReceiveEvent;
        }

        if (ComServerAccount != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerAccount.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerAccount.OnReceiveOperationFail;
        }

        if (ComServerPlayer != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerPlayer.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerPlayer.OnReceiveOperationFail;
        }

        if (ComServerShop != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerShop.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerShop.OnReceiveOperationFail;
        }

        if (ComServerStore != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerStore.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerStore.OnReceiveOperationFail;
        }

        if (ComServerStage != null)
        {
            _photonService.OnReceiveOperationDone -= ComServerStage.OnReceiveOperationDone;
            _photonService.OnReceiveOperationFail -= ComServerStage.OnReceiveOperationFail;
        }

        // The connection handlers are removed before Disconnect, so a disconnect callback it
        // raises does not reach onConnectionDisconnect and start a reconnect on a destroyed
        // object.
        _photonService.OnConnectionConnect -= onConnectionConnect;
        _photonService.OnConnectionDisconnect -= onConnectionDisconnect;
        _photonService.Disconnect();
    }

    void onConnectionConnect()
    {
        IsServerConnected = true;
    }

    void onConnectionDisconnect()
    {
        // Setting false while no reconnect is pending reports nothing; the flag is raised only
        // afterwards by ReConnect. A disconnect asked for by ServerDisconnect does not reconnect.
        IsServerConnected = false;
        // Example of an unexpected drop: ReConnect raises the flag, and when the connect callback
        // later sets true, subscribers get true and the flag clears. If another disconnect arrives
        // instead, they get false and ReConnect raises the flag again for a new attempt.
        if (!IsServerDisconnecting)
        {
            ReConnect();
        }
    }

    void ReConnect()
    {
        // The flag is raised before OnReConnect subscribers run and before connecting, so the
        // outcome of this attempt is reported through OnReConnectFinished.
        IsServerReConnected = true;
        if(_onReConnect != null)
        {
            _onReConnect();
        }
        ServerConnect();
    }

    void NotifyReConnectFinishedIfNeeded(bool pResult)
    {
        if (IsServerReConnected)
        {
            if (_onReConnectFinished != null)
            {
                _onReConnectFinished(pResult);
            }
            IsServerReConnected = false;
        }
    }

    public void ServerConnect()
    {
        // Clearing the flag here means any later disconnect that ServerDisconnect did not request
        // triggers a reconnect again.
        IsServerDisconnecting = false;
        _photonService.Connect(SERVER_IP, SERVER_PORT, SERVER_NAME);
    }

    public void ServerDisconnect()
    {
        // Set before Disconnect so the resulting disconnect callback sees it and skips ReConnect.
        IsServerDisconnecting = true;
        _photonService.Disconnect();
    }

    public void SendOperationRequest(OperationRequest pOperationRequest)
    {
        // Requests are not queued: while disconnected, including during a reconnect, the request
        // is dropped and only an error is logged.
        if (IsServerConnected)
        {
            _photonService.SendOperationRequest(pOperationRequest);
        }
        else
        {
            Debug.LogError(string.Format("Can't connect to {0}", SERVER_IP));
        }
    }
}
