using System.Collections.Generic;
using GMProtocol.DataType;

/// <summary>
/// What the client knows of its player and of the server's tables; ServerAPI fills it from the
/// replies.
/// </summary>
public class ClientData
{
    #region Public Variable
    public static readonly ClientData Instance = new ClientData();

    public ClientAccountType ClientAccount = new ClientAccountType();
    public Dictionary<string, Awards> TodayAwards = new Dictionary<string, Awards>();
    public Dictionary<ulong, RecommendInfo> RecommendList = new Dictionary<ulong, RecommendInfo>();
    public Dictionary<string, ShopItem> PlayerFaceShop = new Dictionary<string, ShopItem>();
    public Dictionary<string, ShopItem> SkillCardShop = new Dictionary<string, ShopItem>();
    public Dictionary<string, StoreItem> PayStore = new Dictionary<string, StoreItem>();
    public uint StoreItemBoughtCount;
    public byte StagePlayTime;
    #endregion

    #region Public Method
    /// <summary>
    /// Whether the stage the player is in has been passed at least once.
    /// </summary>
    public bool GetStagePassStatus()
    {
        return ClientAccount.StagePassStatus > 0;
    }
    #endregion
}
