using System.Collections.Generic;

namespace GMProtocol.DataType
{
    /// <summary>
    /// Client-side copy of one player's account state. After Clear, every number is zero, every
    /// string is empty and every collection is empty.
    /// </summary>
    public class ClientAccountType
    {
        public ClientAccountType()
        {
            // Calling Clear here means a new record never has a null string or null dictionary, so
            // callers can read and add to them right away.
            Clear();
        }


        /// <summary>
        /// 序號
        /// </summary>
        public ulong SerialNum { get; set; }
        /// <summary>
        /// 一般 帳號
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 密碼
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// FaceBook 帳號 或 綁定 FB 帳號
        /// </summary>
        public string FBEmail { get; set; }

        /// <summary>
        /// FaceBook 憑證
        /// </summary>
        public string FBCertificate { get; set; }

        /// <summary>
        /// 使用者暱稱
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// 目前所使用的 頭貼 ID
        /// </summary>
        public ushort FaceType { get; set; }

        /// <summary>
        /// 擁有的 頭貼 對應到 頭貼 的到期日
        /// </summary>
        public Dictionary<string, uint> FaceTypeOwned { get; set; }

        /// <summary>
        /// 角色等級 目前經驗值
        /// </summary>
        public uint Experience { get; set; }

        /// <summary>
        /// 角色等級 目前等級的 巔峰經驗值
        /// </summary>
        public uint ExpReachPeak { get; set; }

        /// <summary>
        /// 金幣數
        /// </summary>
        public ulong Coin { get; set; }

        /// <summary>
        /// 行動力 ActionPoint ， 目前剩幾點
        /// </summary>
        public byte ActionPoint { get; set; }

        /// <summary>
        /// 行動力 ActionPoint ， 系統上限值
        /// </summary>
        public byte ActionPointLimit { get; set; }

        /// <summary>
        /// 行動力 ActionPoint 回復到下一點的剩餘秒數
        /// </summary>
        public ushort APRecoverSec { get; set; }



        /// <summary>
        /// 解鎖船帆購買的時間
        /// </summary>
        public string UnlimitRingsBuyDate { get; set; }

        /// <summary>
        /// 解鎖船帆到到期日
        /// </summary>
        public string UnlimitRingsEndDate { get; set; }



        /// <summary>
        /// 目前玩家所在的 星球 編號
        /// </summary>
        public string NowPlanetID { get; set; }

        /// <summary>
        /// 目前玩家所在的 國家 編號
        /// </summary>
        public string NowCountryID { get; set; }

        /// <summary>
        /// 目前玩家所在的 州 編號
        /// </summary>
        public string NowStateID { get; set; }

        /// <summary>
        /// 目前玩家所在的 關卡 編號
        /// </summary>
        public string NowStageID { get; set; }


        /// <summary>
        /// 星球分數
        /// </summary>
        public uint PlanetScore { get; set; }


        /// <summary>
        /// 現在關卡是否已過關 或 有一次以上過關/0 未過關/1 已過關
        /// </summary>
        public byte StagePassStatus { get; set; }

        /// <summary>
        /// 關卡過關記錄，KEY 是 GetStageKey()<br />
        /// Planet.Country.State.StageID
        /// </summary>
        public Dictionary<string, uint> StagePassRecord { get; set; }




        /// <summary>
        /// 每日登入獎勵，本日領取狀態 0/未領取 1/已領取
        /// </summary>
        public byte TodayAwardGotStatus { get; set; }

        /// <summary>
        /// 每日登入獎勵，循環計天，0 循環開始，第一天
        /// </summary>
        public byte DayAwardCycleDay { get; set; }



        /// <summary>
        /// 技能角色卡
        /// </summary>
        public Dictionary<string, uint> SkillCardBox {
            get;
            set;
        }

        /// <summary>
        /// 持有的收集品
        /// </summary>
        public Dictionary<string, uint> CollectItemBox {
            get;
            set;
        }

        public Dictionary<ulong, FriendInfo> FriendList { get; set; }
        public Dictionary<ulong, InviteInfo> InviteList { get; set; }
        public Dictionary<ulong, uint> APGiftedList { get; set; }
        public byte FriendMax { get; set; }

        /// <summary>
        /// 帳號 最後一次 登入
        /// </summary>
        public string LastLoginDate { get; set; }

        /// <summary>
        /// 帳號 最後一次 登出
        /// </summary>
        public string LastLogoutDate { get; set; }

        /// <summary>
        /// 帳號 目前已登入秒數
        /// </summary>
        public uint CurrentLoginSec { get; set; }

        /// <summary>
        /// 帳號 今日已登入秒數
        /// </summary>
        public uint CurrentDayLoginSec { get; set; }

        /// <summary>
        /// 帳號 總登入秒數
        /// </summary>
        public uint TotalLoginSec { get; set; }

        /// <summary>
        /// 帳號 總登入次數
        /// </summary>
        public uint TotalLoginTimes { get; set; }


        /// <summary>
        /// 組成 某一 關卡 的 記錄 KEY
        /// </summary>
        public static string GetStageKey(string pPlanetID, string pCountryID, string pStateID, string pStageID)
        {
            return string.Format("{0}.{1}.{2}.{3}", pPlanetID, pCountryID, pStateID, pStageID);
        }


        /// <summary>
        /// 清除各項資料
        /// </summary>
        public void Clear()
        {
            // Every property is reset here. A property added to the class must also be reset in
            // this method, or its value survives a Clear.
            SerialNum = 0;
            Email = string.Empty;
            Password = string.Empty;
            FBEmail = string.Empty;
            FBCertificate = string.Empty;
            Name = string.Empty;
            FaceType = 0;
            // Clear assigns new dictionaries rather than emptying the existing ones. Any code
            // still holding a reference to an old dictionary keeps seeing its old contents after a
            // reset.
            FaceTypeOwned = new Dictionary<string, uint>();
            Experience = 0;
            ExpReachPeak = 0;
            Coin = 0;
            ActionPoint = 0;
            ActionPointLimit = 0;
            APRecoverSec = 0;
            UnlimitRingsBuyDate = string.Empty;
            UnlimitRingsEndDate = string.Empty;
            NowPlanetID = string.Empty;
            NowCountryID = string.Empty;
            NowStateID = string.Empty;
            NowStageID = string.Empty;
            PlanetScore = 0;
            StagePassStatus = 0;
            StagePassRecord = new Dictionary<string, uint>();
            TodayAwardGotStatus = 0;
            DayAwardCycleDay = 0;
            SkillCardBox = new Dictionary<string, uint>();
            CollectItemBox = new Dictionary<string, uint>();
            FriendList = new Dictionary<ulong, FriendInfo>();
            InviteList = new Dictionary<ulong, InviteInfo>();
            APGiftedList = new Dictionary<ulong, uint>();
            FriendMax = 0;
            LastLoginDate = string.Empty;
            LastLogoutDate = string.Empty;
            CurrentLoginSec = 0;
            CurrentDayLoginSec = 0;
            TotalLoginSec = 0;
            TotalLoginTimes = 0;
        }

        /// <summary>
        /// 查詢 目前位置 的 記錄
        /// </summary>
        public string GetNowStageKey()
        {
            // Must build the key in exactly the same format as GetStageKey, or lookups of the
            // current location in StagePassRecord will miss the entries stored under GetStageKey.
            return string.Format("{0}.{1}.{2}.{3}", NowPlanetID, NowCountryID, NowStateID, NowStageID);
        }
    }
}
