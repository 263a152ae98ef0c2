/*
 * Shows one paid store offer with its localized title and USD price from the pay store config. It
 * passes the offer's key to a purchase callback supplied by the caller.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GMProtocol.DataType;
using Rings.Data;
using Rings.Game;
using ZaldeTra.Localization;

public class PayStore : MonoBehaviour
{
    [SerializeField]
    private RectTransform ThisRect;
    [SerializeField]
    private Text TextTitle;
    [SerializeField]
    private Text TextCost;

    private BuyPayStore DoPayStore;
    private PayStoreData ThisPayStore;

    public void SetPayStore(StoreItem storeitem, RectTransform parent, BuyPayStore buypaystore)
    {
        ThisRect.SetParent(parent, false);
        this.gameObject.SetActive(true);

        ThisPayStore = GameConfigManager.Instance.PayStoreConfig.GetPayStoreData(storeitem.Key);
        TextTitle.text = LocalizationService.Instance.GetTextByKey(ThisPayStore.Title);
        TextCost.text = "USD " + ThisPayStore.USDCost;

        DoPayStore = buypaystore;
    }

    public void DoBuyPayStore()
    {
        // Does nothing until SetPayStore has supplied both the callback and the config data; the
        // key is sent lower-cased.
        if (DoPayStore != null && ThisPayStore != null)
        {
            DoPayStore(ThisPayStore.Key.ToLower());
        }
    }
}
