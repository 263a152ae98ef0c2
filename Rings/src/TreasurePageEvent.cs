using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Rings.Data;

/// <summary>
/// Treasure page: one ItemTreasure row per owned collect item and one ExchargeList row per
/// ExchargeCollectConfig entry, rebuilt from each reply of the collect item box.
/// </summary>
public class TreasurePageEvent : MonoBehaviour
{
    #region Public Variable
    public static TreasurePageEvent Instance = null;
    #endregion

    #region Private Variable
    [SerializeField]
    GameObject CloneItemTreasure;
    [SerializeField]
    RectTransform ContentTreasure;
    [SerializeField]
    GameObject CloneExchargeList;
    [SerializeField]
    RectTransform ContentExcharge;
    [SerializeField]
    GameObject TreasureInfo;
    [SerializeField]
    Image ImageInfoIcon;
    [SerializeField]
    Text TextInfoName;
    List<GameObject> RowList = new List<GameObject> ();
    #endregion

    #region Unity LifeCircle
    private void Awake ()
    {
        Instance = this;
        CloneItemTreasure.SetActive (false);
        CloneExchargeList.SetActive (false);
        // A click on the info panel hides it again.
        EventTriggerListener.Get (TreasureInfo).onClick += go => SwitchPage (false, null, null);
    }
    private void OnEnable ()
    {
        TreasureInfo.SetActive (false);
        if ( ServerAPI.IsServerConnected () )
        {
            ServerAPI.GetCollectItemBoxPackage (ClientData.Instance.ClientAccount.SerialNum);
        }
    }
    #endregion

    #region Public Method
    /// <summary>
    /// Rebuilds both lists from ClientData; exchange rows follow the config's keys 1 to dataCount.
    /// </summary>
    public void ResetTreasure ()
    {
        for ( int i = 0; i < RowList.Count; i++ )
        {
            Destroy (RowList[i]);
        }
        RowList.Clear ();

        foreach ( KeyValuePair<string, uint> k in ClientData.Instance.ClientAccount.CollectItemBox )
        {
            GameObject clone = Instantiate (CloneItemTreasure);
            RowList.Add (clone);
            clone.GetComponent<ItemTreasure> ().SetTreasure (k.Key, k.Value, ContentTreasure);
        }

        ExchargeCollectConfig config = GameConfigManager.Instance.ExchargeCollectConfig;
        for ( int id = 1; id <= config.dataCount; id++ )
        {
            GameObject clone = Instantiate (CloneExchargeList);
            RowList.Add (clone);
            clone.GetComponent<ExchargeList> ().SetExchargeList (config.GetExchargeCollectData (id), ContentExcharge);
        }
    }

    /// <summary>
    /// Shows the info of the item with that id and icon, or hides it.
    /// </summary>
    public void SwitchPage (bool pIsOpen, string pID, Sprite pIcon)
    {
        TreasureInfo.SetActive (pIsOpen);
        if ( pIsOpen )
        {
            ImageInfoIcon.sprite = pIcon;
            TextInfoName.text = GameConfigManager.Instance.ItemConfig.GetItemData (int.Parse (pID)).Name;
        }
    }
    #endregion
}
