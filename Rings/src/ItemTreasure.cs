/*
 * Shows one owned treasure as a sprite cut from its prize prefab's texture, plus its amount. It
 * hands the id and sprite to TreasurePageEvent when info is requested.
 */
using UnityEngine;
using UnityEngine.UI;
using Rings.Data;

public class ItemTreasure : MonoBehaviour
{
    [SerializeField]
    private RectTransform ThisRect;
    [SerializeField]
    private Image ImageIcon;
    [SerializeField]
    private Text TextOwn;

    /// <summary>
    /// Raw id string as given, kept for ShowInfo even when it is not numeric.
    /// </summary>
    private string ID;

    public void SetTreasure(string id, uint amount, RectTransform parent)
    {
        this.gameObject.SetActive(true);
        ThisRect.SetParent(parent, false);
        ID = id;

        int treasureid = 0;
        // An id that does not parse as int leaves the icon unchanged, but the amount is still
        // shown.
        if (int.TryParse(id, out treasureid))
        {
            ItemData itemdata = GameConfigManager.Instance.ItemConfig.GetItemData(treasureid);
            GameObject clonecollect = Instantiate(Resources.Load("Prefab/Prizes/" + itemdata.Group + "/" + itemdata.Name, typeof(GameObject))) as GameObject;
            MeshRenderer meshrender = clonecollect.GetComponentInChildren<MeshRenderer>();
            // Uses the first material's main texture, else the second's; the clone is destroyed
            // once the sprite is made.
            Texture2D collecttexture = (Texture2D)meshrender.materials[0].mainTexture;
            if (collecttexture == null)
            {
                collecttexture = (Texture2D)meshrender.materials[1].mainTexture;
            }
            ImageIcon.sprite = Sprite.Create(collecttexture, new Rect(0, 0, collecttexture.width, collecttexture.height), Vector2.zero);
            Destroy(clonecollect);
        }

        TextOwn.text = amount.ToString();
    }

    public void ShowInfo()
    {
        TreasurePageEvent.Instance.SwitchPage(true, ID, ImageIcon.sprite);
    }
}
