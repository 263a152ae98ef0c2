using System.Collections.Generic;
using UnityEngine;
using GMProtocol.DataType;

/// <summary>
/// Store page: three tabs, and one PayStore row per item of the pay store the server sends.
/// </summary>
public class StorePageEvent : MonoBehaviour
{
    #region Public Variable
    public static StorePageEvent Instance = null;
    #endregion

    #region Private Variable
    [SerializeField]
    GameObject[] Pages = new GameObject[3];
    [SerializeField]
    GameObject ClonePayStore;
    [SerializeField]
    RectTransform ContentPayStore;
    List<GameObject> PayStoreList = new List<GameObject> ();
    #endregion

    #region Unity LifeCircle
    private void Awake ()
    {
        Instance = this;
        ClonePayStore.SetActive (false);
    }
    private void OnEnable ()
    {
        if ( ServerAPI.IsServerConnected () )
        {
            ServerAPI.GetPayStore (ClientData.Instance.ClientAccount.SerialNum);
        }
    }
    #endregion

    #region Public Method
    /// <summary>
    /// Shows the tabs whose flag is true and hides the others.
    /// </summary>
    public void SwitchPage (bool[] pIsShow)
    {
        for ( int i = 0; i < Pages.Length; i++ )
        {
            Pages[i].SetActive (pIsShow[i]);
        }
    }

    public void SetPayStore (Dictionary<string, StoreItem> pPayStore)
    {
        for ( int i = 0; i < PayStoreList.Count; i++ )
        {
            Destroy (PayStoreList[i]);
        }
        PayStoreList.Clear ();

        foreach ( KeyValuePair<string, StoreItem> k in pPayStore )
        {
            GameObject clone = Instantiate (ClonePayStore);
            PayStoreList.Add (clone);
            clone.GetComponent<PayStore> ().SetPayStore (k.Value, ContentPayStore, DoBuyPayStore);
        }
    }
    #endregion

    #region Private Method
    private void DoBuyPayStore (string pKey)
    {
        Debug.Log ("Buy " + pKey);
    }
    #endregion
}
