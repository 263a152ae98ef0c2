using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;
using GMProtocol.DataType;
using ZaldeTra.Localization;

/// <summary>
/// Store page: three tabs, and one PayStore row per item of the pay store the server sends. A row's
/// purchase goes to the app store; a paid one is sent to the server with its receipt.
/// </summary>
public class StorePageEvent : MonoBehaviour, IStoreListener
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
    IStoreController StoreController;
    #endregion

    #region Unity LifeCircle
    private void Awake ()
    {
        Instance = this;
        ClonePayStore.SetActive (false);
        StoreController = UnityPurchasing.Initialize (this);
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
        StoreController.InitiatePurchase (pKey);
    }
    #endregion

    #region Interface Method
    public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
    {
        ServerAPI.BuyStoreItem (ClientData.Instance.ClientAccount.SerialNum, e.purchasedProduct.receipt, e.purchasedProduct.id);
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed (Product product, PurchaseFailureReason reason)
    {
        SystemTips.Instance.ShowMessage (LocalizationService.Instance.GetTextByKey ("900000"), LocalizationService.Instance.GetTextByKey ("900032"), "OK", null);
    }
    #endregion
}
