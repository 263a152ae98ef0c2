/*
 * Shows one collection-exchange entry: up to six collectible slots and a coin reward. Each slot
 * gets a sprite cut from the texture of its prize prefab. SetExchargeList copies the six collect
 * ids into CollectIdList and starts DoClonePrize to fill the slot images, one per frame. It then
 * runs CheckHaveCollect against the account's collected items to set AllHave. DoExchargeCollect
 * reads AllHave, Account and ThisExchargeList, so SetExchargeList must run before it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using GMProtocol.DataType;
using Rings.Data;
using ZaldeTra.Localization;

public class ExchargeList : MonoBehaviour
{
    [SerializeField]
    private RectTransform ThisRect;
    [SerializeField]
    private Image ImageExchargeList;
    [SerializeField]
    private Text TextGetCoinNumber;
    /// <summary>
    /// Slot images share their index with CollectIdList, so index 0 shows Collect01 and index 5
    /// shows Collect06.
    /// </summary>
    [SerializeField]
    private Image[] ImageCollectList = new Image[6];

    private ExchargeCollectData ThisExchargeList;
    private ClientAccountType Account;
    private List<int> CollectIdList = new List<int>();
    /// <summary>
    /// True only when every non-zero collect id is a key in the account's CollectItemBox;
    /// DoExchargeCollect does nothing while it is false.
    /// </summary>
    private bool AllHave;

    public void SetExchargeList(ExchargeCollectData exchargecollectdata, RectTransform parent)
    {
        ThisRect.SetParent(parent, false);
        this.gameObject.SetActive(true);
        Account = ClientData.Instance.ClientAccount;
        ThisExchargeList = exchargecollectdata;

        CollectIdList.Add(ThisExchargeList.Collect01);
        CollectIdList.Add(ThisExchargeList.Collect02);
        CollectIdList.Add(ThisExchargeList.Collect03);
        CollectIdList.Add(ThisExchargeList.Collect04);
        CollectIdList.Add(ThisExchargeList.Collect05);
        CollectIdList.Add(ThisExchargeList.Collect06);

        // The coroutine starts before the ownership check and sets each image white one frame at a
        // time; it leaves the image that CheckHaveCollect greyed.
        StartCoroutine(DoClonePrize());

        // StartCoroutine runs DoClonePrize up to its first yield at once, so slot 0 is already
        // white when this check may grey it; later slots are filled in later frames and keep the
        // grey.
        AllHave = CheckHaveCollect();
        if(!AllHave)
        {
            // The entry background is greyed as well as the one slot CheckHaveCollect greyed.
            ImageExchargeList.color = Color.gray;
        }
        TextGetCoinNumber.text = ThisExchargeList.Coin;
    }

    private IEnumerator DoClonePrize()
    {
        ItemConfig itemconfig = GameConfigManager.Instance.ItemConfig;
        ItemData itemdata = null;
        string collectpath = string.Empty;
        GameObject clonecollect = null;
        Texture2D collecttexture = null;
        Rect createrect = new Rect();

        MeshRenderer meshrender = null;

        for (int i = 0; i < CollectIdList.Count; i++)
        {
            // A zero id marks an empty slot and ends the loop, so no slot after the first zero
            // gets a sprite.
            if (CollectIdList[i] == 0)
            {
                break;
            }

            itemdata = itemconfig.GetItemData(CollectIdList[i]);
            collectpath = itemdata.Group + "/" + itemdata.Name;
            // The path is Prefab/Prizes/Group/Name from the item config; the clone only serves to
            // read its texture and is destroyed below.
            clonecollect = Instantiate(Resources.Load("Prefab/Prizes/" + collectpath, typeof(GameObject))) as GameObject;
            meshrender = clonecollect.GetComponentInChildren<MeshRenderer>();
            collecttexture = (Texture2D)meshrender.materials[0].mainTexture;
            // Falls back to the second material when the first has no main texture.
            if (collecttexture == null)
            {
                collecttexture = (Texture2D)meshrender.materials[1].mainTexture;
            }

            if (collecttexture != null)
            {
                // The sprite covers the whole texture, e.g. a 256x256 texture gives
                // Rect(0,0,256,256), with its pivot at the bottom-left corner.
                createrect.x = 0;
                createrect.y = 0;
                createrect.width = collecttexture.width;
                createrect.height = collecttexture.height;
                ImageCollectList[i].sprite = Sprite.Create(collecttexture, createrect, Vector2.zero);
            }
            Destroy(clonecollect);
            if (ImageCollectList[i].color != Color.gray)
            {
                ImageCollectList[i].color = Color.white;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Checks the slots in order and stops at the first non-zero id whose string form is not a
    /// CollectItemBox key, greying only that slot and returning false; zero ids count as owned.
    /// With ids 5, 0, 7 and only key "5" owned, slot index 2 is greyed.
    /// </summary>
    private bool CheckHaveCollect()
    {
        if (!Account.CollectItemBox.ContainsKey(ThisExchargeList.Collect01.ToString()) && ThisExchargeList.Collect01 != 0)
        {
            if (ImageCollectList.Length > 0)
            {
                ImageCollectList[0].color = Color.gray;
            }
            return false;
        }
        if (!Account.CollectItemBox.ContainsKey(ThisExchargeList.Collect02.ToString()) && ThisExchargeList.Collect02 != 0)
        {
            if (ImageCollectList.Length > 1)
            {
                ImageCollectList[1].color = Color.gray;
            }
            return false;
        }
        if (!Account.CollectItemBox.ContainsKey(ThisExchargeList.Collect03.ToString()) && ThisExchargeList.Collect03 != 0)
        {
            if (ImageCollectList.Length > 2)
            {
                ImageCollectList[2].color = Color.gray;
            }
            return false;
        }
        if (!Account.CollectItemBox.ContainsKey(ThisExchargeList.Collect04.ToString()) && ThisExchargeList.Collect04 != 0)
        {
            if (ImageCollectList.Length > 3)
            {
                ImageCollectList[3].color = Color.gray;
            }
            return false;
        }
        if (!Account.CollectItemBox.ContainsKey(ThisExchargeList.Collect05.ToString()) && ThisExchargeList.Collect05 != 0)
        {
            if (ImageCollectList.Length > 4)
            {
                ImageCollectList[4].color = Color.gray;
            }
            return false;
        }
        if (!Account.CollectItemBox.ContainsKey(ThisExchargeList.Collect06.ToString()) && ThisExchargeList.Collect06 != 0)
        {
            if (ImageCollectList.Length > 5)
            {
                ImageCollectList[5].color = Color.gray;
            }
            return false;
        }
        return true;
    }

    public void DoExchargeCollect()
    {
        // Nothing happens when an item is missing or the server is not connected.
        if(AllHave)
        {
            if (ServerAPI.IsServerConnected())
            {
                SystemTips.Instance.ShowCheckBox(LocalizationService.Instance.GetTextByKey("900000"),
                    LocalizationService.Instance.GetTextByKey("910005"),
                    LocalizationService.Instance.GetTextByKey("100086"), LocalizationService.Instance.GetTextByKey("100087"),
                    delegate (bool yes)
                    {
                        // The exchange request goes out only on confirmation, with the account
                        // serial number and this entry's Key.
                        if (yes)
                        {
                            ServerAPI.ExchangeCollectItem(Account.SerialNum, ThisExchargeList.Key);
                        }
                    });
            }
        }
    }
}
