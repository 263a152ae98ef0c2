/*
 * Sits between the pages and the server link. A request method records what it will need later,
 * then sends through the connector. The matching Done method is called with the reply; it writes
 * the result into ClientData and refreshes any page that is open. When a reply carries no data,
 * the Done method asks again for the account package or the friend lists. Login credentials are
 * kept so ReLogin can repeat them after a reconnect, and values sent with change requests wait in
 * pending fields until their Done applies them.
 */
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using GMProtocol;
using GMProtocol.DataType;
using ZaldeTra.Localization;

/// <summary>
/// Front of the server link for the pages: requests go to ServerConnector's components, each Done
/// stores the reply in ClientData and refreshes the page that shows it, and each Fail shows a
/// SystemTips message naming the error.
/// </summary>
public static class ServerAPI
{
    #region Private Variable
    /// <summary>
    /// Decides which path ReLogin takes and which view the setting page shows. Before any login it
    /// is Password, the first enum member.
    /// </summary>
    private static LoginType NowLoginType;
    private static string LoginEmail = string.Empty;
    private static string LoginPassword = string.Empty;
    /// <summary>
    /// The guest serial is used only when NowLoginType is Guess.
    /// </summary>
    private static ulong LoginGuestSN;
    /// <summary>
    /// Set true only by a successful login result; nothing here sets it back to false.
    /// </summary>
    private static bool IsLoggedIn;

    // Values sent with a change request, kept until its reply confirms them.
    private static string PendingName;
    /// <summary>
    /// There is one slot per kind of change, so a second request sent before the first reply
    /// overwrites the value. The earlier Done then applies the later value. After a Fail the value
    /// stays unused and the account is left as it was.
    /// </summary>
    private static ushort PendingFaceType;
    private static string PendingEmail;
    private static string PendingPassword;

    /// <summary>
    /// Read from the singleton on each access rather than cached here.
    /// </summary>
    private static ServerConnector Connector
    {
        get { return Singleton<ServerConnector>.Instance; }
    }
    #endregion

    #region Connection and Login
    public static void ServerConnect()
    {
        Connector.ServerConnect();
    }

    public static bool IsServerConnected()
    {
        return Connector.IsServerConnected;
    }

    public static void PasswordLogin(string pEmail, string pPassword)
    {
        // Type and credentials are stored before the reply arrives, so a failed attempt still
        // replaces them for any later ReLogin.
        NowLoginType = LoginType.Password;
        LoginEmail = pEmail;
        LoginPassword = pPassword;
        Connector.ComServerAccount.PasswordLogin(pEmail, pPassword);
    }

    public static void GuestLogin(ulong pSerialNum)
    {
        // The stored email and password are left as they were.
        NowLoginType = LoginType.Guess;
        LoginGuestSN = pSerialNum;
        Connector.ComServerAccount.GuestLogin(pSerialNum);
    }

    /// <summary>
    /// Sends the last successful login again; does nothing before the first one.
    /// </summary>
    public static void ReLogin()
    {
        if (!IsLoggedIn)
        {
            return;
        }
        // Any type other than Guess, FB included, is repeated as a password login with the stored
        // email and password.
        if (NowLoginType == LoginType.Guess)
        {
            Connector.ComServerAccount.GuestLogin(LoginGuestSN);
        }
        else
        {
            Connector.ComServerAccount.PasswordLogin(LoginEmail, LoginPassword);
        }
    }

    /// <summary>
    /// The login result event. From the start page a success goes on to the opening; later (a login
    /// again after a reconnect) it refreshes the account.
    /// </summary>
    public static void LoginClientAccountResult(ErrorCode pErrorCode, ulong pSerialNum)
    {
        // On error no state changes, and IsLoggedIn keeps whatever it held before.
        if (pErrorCode != ErrorCode.NoError)
        {
            ShowErrorMessage(pErrorCode);
            return;
        }
        IsLoggedIn = true;
        ClientData.Instance.ClientAccount.SerialNum = pSerialNum;
        // Only password logins save the email to the player prefs.
        if (NowLoginType == LoginType.Password)
        {
            PlayerPrefsManager.LastLoginEmail = LoginEmail;
        }
        // Only in the Start scene does a success change scene. Anywhere else the account package
        // is fetched, and its Done refreshes ClientData and the pages.
        if (SceneManager.GetActiveScene().name == "Start")
        {
            SceneManager.LoadScene("Openning");
        }
        else
        {
            GetClientAccountPackage(pSerialNum);
        }
    }

    public static void AccountOperationFail(ErrorCode pErrorCode)
    {
        ShowErrorMessage(pErrorCode);
    }
    #endregion

    #region Account
    public static void GetClientAccountPackage(ulong pSerialNum)
    {
        Connector.ComServerPlayer.GetClientAccountPackage(pSerialNum);
    }

    public static void GetClientAccountPackageDone(ClientAccountType pAccount)
    {
        // The whole account object is replaced, so values written earlier from pending fields give
        // way to the server's copy.
        ClientData.Instance.ClientAccount = pAccount;
        RefreshAccountPages();
    }

    public static void GetClientAccountPackageFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void GetTodayAwardsDone(Dictionary<string, Awards> pAwardList, ClientAccountType pAccount)
    {
        // The awards and the account come in one reply and are stored together before the pages
        // refresh.
        ClientData.Instance.TodayAwards = pAwardList;
        ClientData.Instance.ClientAccount = pAccount;
        RefreshAccountPages();
    }

    public static void GetTodayAwardsFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void OnlineChangeName(ulong pSerialNum, string pNewName)
    {
        PendingName = pNewName;
        Connector.ComServerAccount.OnlineChangeName(pSerialNum, pNewName);
    }

    public static void OnlineChangeNameDone()
    {
        // Applies whatever the last OnlineChangeName call left in PendingName.
        ClientData.Instance.ClientAccount.Name = PendingName;
        RefreshAccountPages();
    }

    public static void OnlineChangeFaceType(ulong pSerialNum, ushort pNewFaceType)
    {
        PendingFaceType = pNewFaceType;
        Connector.ComServerAccount.OnlineChangeFaceType(pSerialNum, pNewFaceType);
    }

    public static void OnlineChangeFaceTypeDone()
    {
        ClientData.Instance.ClientAccount.FaceType = PendingFaceType;
        RefreshAccountPages();
    }

    public static void OnlineChangeEmail(LanguageType pLanguage, ulong pSerialNum)
    {
        // First step of a change in two steps. Its Done puts the setting page into the edit state
        // (true), from which OnlineChangeEmailVerify sends the code and the new email.
        Connector.ComServerAccount.OnlineChangeEmail(pLanguage, pSerialNum);
    }

    public static void OnlineChangeEmailDone()
    {
        SettingPageEvent.Instance.ChangeEditEmailState(true);
    }

    public static void OnlineChangeEmailVerify(LanguageType pLanguage, ulong pSerialNum, string pVerificationCode, string pNewEmail)
    {
        PendingEmail = pNewEmail;
        Connector.ComServerAccount.OnlineChangeEmailVerify(pLanguage, pSerialNum, pVerificationCode, pNewEmail);
    }

    public static void OnlineChangeEmailVerifyDone()
    {
        ClientData.Instance.ClientAccount.Email = PendingEmail;
        // LoginEmail and the prefs follow the new email, so ReLogin and the next start use it. The
        // edit state is then closed (false).
        LoginEmail = PendingEmail;
        PlayerPrefsManager.LastLoginEmail = PendingEmail;
        SettingPageEvent.Instance.ChangeEditEmailState(false);
        RefreshAccountPages();
    }

    public static void OnlineChangePassword(LanguageType pLanguage, ulong pSerialNum)
    {
        Connector.ComServerAccount.OnlineChangePassword(pLanguage, pSerialNum);
    }

    public static void OnlineChangePasswordDone()
    {
        SettingPageEvent.Instance.ChangeEditPasswordState(true);
    }

    public static void OnlineChangePasswordVerify(LanguageType pLanguage, ulong pSerialNum, string pVerificationCode, string pNewPassword)
    {
        PendingPassword = pNewPassword;
        // The new password waits here until the verify reply arrives.
        Connector.ComServerAccount.OnlineChangePasswordVerify(pLanguage, pSerialNum, pVerificationCode, pNewPassword);
    }

    public static void OnlineChangePasswordVerifyDone()
    {
        ClientData.Instance.ClientAccount.Password = PendingPassword;
        // LoginPassword follows the change so ReLogin sends the new password.
        LoginPassword = PendingPassword;
        SettingPageEvent.Instance.ChangeEditPasswordState(false);
    }

    public static void OnlineGuestBindPassword(ulong pSerialNum, string pEmail, string pPassword)
    {
        // Shares the PendingEmail and PendingPassword slots with the change requests.
        PendingEmail = pEmail;
        PendingPassword = pPassword;
        Connector.ComServerAccount.OnlineGuestBindPassword(pSerialNum, pEmail, pPassword);
    }

    /// <summary>
    /// The guest account is now a password account: later logins use the bound email.
    /// </summary>
    public static void OnlineGuestBindPasswordDone()
    {
        // The type is switched before RefreshAccountPages, so the setting page is rebuilt with
        // Password and ReLogin takes the password path.
        NowLoginType = LoginType.Password;
        LoginEmail = PendingEmail;
        LoginPassword = PendingPassword;
        PlayerPrefsManager.LastLoginEmail = PendingEmail;
        ClientData.Instance.ClientAccount.Email = PendingEmail;
        ClientData.Instance.ClientAccount.Password = PendingPassword;
        SettingPageEvent.Instance.BindingFinish();
        RefreshAccountPages();
    }

    public static void SendGameSupportMail(string pEmail, string pSubject, string pDescription)
    {
        Connector.ComServerAccount.SendGameSupportMail(pEmail, pSubject, pDescription);
    }

    public static void SendGameSupportMailDone()
    {
        // Uses the same title key as the error messages, with a confirmation text.
        SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), LocalizationService.Instance.GetTextByKey("900031"), "OK", null);
    }
    #endregion

    #region Skill Card and Collect Item
    public static void GetSkillCardBoxPackage(ulong pSerialNum)
    {
        Connector.ComServerPlayer.GetSkillCardBoxPackage(pSerialNum);
    }

    public static void GetSkillCardBoxPackageDone(Dictionary<string, uint> pSkillCardBox)
    {
        // The box is always stored; the package page is redrawn only if it exists and is active.
        ClientData.Instance.ClientAccount.SkillCardBox = pSkillCardBox;
        if (PackagePage.Instance != null && PackagePage.Instance.gameObject.activeInHierarchy)
        {
            PackagePage.Instance.RunSetPakeage(pSkillCardBox);
        }
    }

    public static void GetSkillCardBoxPackageFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void UseSkillCard(ulong pSerialNum, string pSkillCardKey)
    {
        Connector.ComServerPlayer.UseSkillCard(pSerialNum, pSkillCardKey);
    }

    public static void UseSkillCardDone(Dictionary<string, uint> pSkillCardBox)
    {
        // Stores the remaining cards after use. The open page is reset rather than set.
        ClientData.Instance.ClientAccount.SkillCardBox = pSkillCardBox;
        if (PackagePage.Instance != null && PackagePage.Instance.gameObject.activeInHierarchy)
        {
            PackagePage.Instance.ResetPackage(pSkillCardBox);
        }
    }

    public static void UseSkillCardFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void GetCollectItemBoxPackage(ulong pSerialNum)
    {
        Connector.ComServerPlayer.GetCollectItemBoxPackage(pSerialNum);
    }

    public static void GetCollectItemBoxPackageDone(Dictionary<string, uint> pCollectItemBox)
    {
        ClientData.Instance.ClientAccount.CollectItemBox = pCollectItemBox;
        RefreshTreasurePage();
    }

    public static void GetCollectItemBoxPackageFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void ExchangeCollectItem(ulong pSerialNum, string pExchangeKey)
    {
        Connector.ComServerPlayer.ExchangeCollectItem(pSerialNum, pExchangeKey);
    }

    public static void ExchangeCollectItemDone(Dictionary<string, uint> pCollectItemBox, ulong pCoin)
    {
        // Both the item counts and the coins change, so both the account pages and the treasure
        // page are refreshed.
        ClientData.Instance.ClientAccount.CollectItemBox = pCollectItemBox;
        ClientData.Instance.ClientAccount.Coin = pCoin;
        RefreshAccountPages();
        RefreshTreasurePage();
    }

    public static void ExchangeCollectItemFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }
    #endregion

    #region Friend
    public static void GetFriendListPackageDone(Dictionary<ulong, FriendInfo> pFriendList)
    {
        // List replies are only stored; no page is refreshed here.
        ClientData.Instance.ClientAccount.FriendList = pFriendList;
    }

    public static void GetFriendListPackageFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void GetInviteListPackageDone(Dictionary<ulong, InviteInfo> pInviteList)
    {
        ClientData.Instance.ClientAccount.InviteList = pInviteList;
    }

    public static void GetInviteListPackageFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void GetRecommendListPackageDone(Dictionary<ulong, RecommendInfo> pRecommendList)
    {
        // The recommend list lives on ClientData itself, not on the account, so replacing the
        // account does not touch it.
        ClientData.Instance.RecommendList = pRecommendList;
    }

    public static void GetRecommendListPackageFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    // These replies carry nothing: the lists they changed are asked for again.
    public static void SendInviteFriendAskingDone() { RefreshFriendLists(); }
    public static void SendInviteFriendAskingFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }
    public static void AcceptInviteFriendAskingDone() { RefreshFriendLists(); }
    public static void AcceptInviteFriendAskingFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }
    public static void DenyInviteFriendAskingDone() { RefreshFriendLists(); }
    public static void DenyInviteFriendAskingFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }
    public static void DeleteFriendDone() { RefreshFriendLists(); }
    public static void DeleteFriendFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void GiftAPToFriendDone()
    {
        // The reply is empty, so the account is fetched again to show the new AP.
        GetClientAccountPackage(ClientData.Instance.ClientAccount.SerialNum);
    }

    public static void GiftAPToFriendFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    /// <summary>
    /// Another player's friend action that concerns this player.
    /// </summary>
    public static void FriendResult(ErrorCode pErrorCode)
    {
        if (pErrorCode != ErrorCode.NoError)
        {
            ShowErrorMessage(pErrorCode);
            return;
        }
        // Both friend lists and the account are asked for again; each reply is handled by its own
        // Done.
        RefreshFriendLists();
        GetClientAccountPackage(ClientData.Instance.ClientAccount.SerialNum);
    }
    #endregion

    #region Shop and Store
    public static void GetPlayerFaceShopDone(Dictionary<string, ShopItem> pPlayerFaceShop)
    {
        ClientData.Instance.PlayerFaceShop = pPlayerFaceShop;
    }

    public static void GetPlayerFaceShopFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    /// <summary>
    /// The reply holds the owned faces; the coins it cost come with the account package.
    /// </summary>
    public static void ExchangePlayerFaceDone(string pBuyFaceKey, Dictionary<string, uint> pFaceTypeOwned)
    {
        // Stored at once so it is current before the account package reply, which then replaces
        // the whole account.
        ClientData.Instance.ClientAccount.FaceTypeOwned = pFaceTypeOwned;
        GetClientAccountPackage(ClientData.Instance.ClientAccount.SerialNum);
    }

    public static void ExchangePlayerFaceFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void GetSkillCardShopDone(Dictionary<string, ShopItem> pSkillCardShop)
    {
        ClientData.Instance.SkillCardShop = pSkillCardShop;
    }

    public static void GetSkillCardShopFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    /// <summary>
    /// Parameter 1 of the reply is the skill card box (ExchangeSkillCardResponseParam.SkillCardBox).
    /// </summary>
    public static void ExchangeSkillCardDone(Dictionary<string, uint> pBuySkillCardList, Dictionary<string, uint> pSkillCardBox)
    {
        // Stored at once; the account package fetched next brings the coins it cost.
        ClientData.Instance.ClientAccount.SkillCardBox = pSkillCardBox;
        GetClientAccountPackage(ClientData.Instance.ClientAccount.SerialNum);
    }

    public static void ExchangeSkillCardFail(ErrorCode pErrorCode, Dictionary<string, uint> pFailSkillCardList)
    {
        ShowErrorMessage(pErrorCode);
    }

    public static void GetPayStore(ulong pSerialNum)
    {
        Connector.ComServerStore.GetPayStore(pSerialNum);
    }

    public static void GetPayStoreDone(Dictionary<string, StoreItem> pPayStore)
    {
        ClientData.Instance.PayStore = pPayStore;
        // The store page is updated whenever it exists, active or not, and the data is kept in
        // ClientData either way.
        if (StorePageEvent.Instance != null)
        {
            StorePageEvent.Instance.SetPayStore(pPayStore);
        }
    }

    public static void GetPayStoreFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void BuyStoreItem(ulong pSerialNum, string pReceipt, string pStoreItemKey)
    {
        Connector.ComServerStore.BuyStoreItem(pSerialNum, pReceipt, pStoreItemKey);
    }

    public static void BuyStoreItemDone(Dictionary<string, Awards> pAwardList)
    {
        // The account is fetched again so that what was bought shows on the pages.
        GetClientAccountPackage(ClientData.Instance.ClientAccount.SerialNum);
    }

    public static void BuyStoreItemFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void GetStoreItemBoughtRecordDone(uint pBoughtCount)
    {
        ClientData.Instance.StoreItemBoughtCount = pBoughtCount;
    }

    public static void GetStoreItemBoughtRecordFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }
    #endregion

    #region Stage
    public static void EnterStageDone(byte pStatus, ushort pActionPoint, byte pStagePlayTime)
    {
        // ClientData.GetStagePassStatus reads this value. For example, 0 means not yet passed and
        // 1 means passed.
        ClientData.Instance.ClientAccount.StagePassStatus = pStatus;
        ClientData.Instance.ClientAccount.ActionPoint = (byte)pActionPoint;
        ClientData.Instance.StagePlayTime = pStagePlayTime;
    }

    public static void EnterStageFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void StagePassedDone(byte pStatus, uint pExpTotal, Dictionary<string, uint> pCollectItemBox)
    {
        ClientData.Instance.ClientAccount.StagePassStatus = pStatus;
        // The reply holds totals, not gains: the experience and the item box are replaced, not
        // added to.
        ClientData.Instance.ClientAccount.Experience = pExpTotal;
        ClientData.Instance.ClientAccount.CollectItemBox = pCollectItemBox;
    }

    public static void StagePassedFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }

    public static void StageFailedDone(byte pStatus)
    {
        // Only the pass status changes when a stage is failed.
        ClientData.Instance.ClientAccount.StagePassStatus = pStatus;
    }

    public static void StageFailedFail(ErrorCode pErrorCode) { ShowErrorMessage(pErrorCode); }
    #endregion

    #region Private Method
    private static void RefreshAccountPages()
    {
        // Each page is checked for null, so pages that are not in the current scene are skipped.
        if (LobbyPageEvent.Instance != null)
        {
            LobbyPageEvent.Instance.SetPlayerState();
        }
        if (SettingPageEvent.Instance != null)
        {
            SettingPageEvent.Instance.SetSettingPage(NowLoginType);
        }
    }

    private static void RefreshTreasurePage()
    {
        // Redrawn only while the treasure page is active in the hierarchy.
        if (TreasurePageEvent.Instance != null && TreasurePageEvent.Instance.gameObject.activeInHierarchy)
        {
            TreasurePageEvent.Instance.ResetTreasure();
        }
    }

    private static void RefreshFriendLists()
    {
        // Two separate requests are sent. Their replies reach GetFriendListPackageDone and
        // GetInviteListPackageDone, which store the lists without redrawing anything.
        Connector.ComServerPlayer.GetFriendListPackage(ClientData.Instance.ClientAccount.SerialNum);
        Connector.ComServerPlayer.GetInviteListPackage(ClientData.Instance.ClientAccount.SerialNum);
    }

    private static void ShowErrorMessage(ErrorCode pErrorCode)
    {
        // The title is localized, but the body is the ErrorCode member's name from ToString. For
        // example, a code named NameExist would show as "NameExist".
        SystemTips.Instance.ShowMessage(LocalizationService.Instance.GetTextByKey("900000"), pErrorCode.ToString(), "OK", null);
    }
    #endregion
}
