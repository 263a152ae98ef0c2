/// <summary>
/// Added by ServerConnector beside it: when a reconnect succeeds, logs in again as the player that
/// was last logged in.
/// </summary>
public class ServerAutoReLoginProcessor : UnityEngine.MonoBehaviour
{
    void Awake()
    {
        GetComponent<ServerConnector>().OnReConnectFinished += OnReConnectFinished;
    }

    void OnReConnectFinished(bool pIsConnected)
    {
        if (pIsConnected)
        {
            ServerAPI.ReLogin();
        }
    }
}
