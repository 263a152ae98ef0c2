/*
 * Indexes ExchargeCollectData records, each a key, a coin and six collectible ID fields, by Key,
 * and offers lookup by string key or by a number compared with the key. The string lookup throws
 * on a miss while the numeric one returns null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rings.Data
{
    public class ExchargeCollectData
    {
        #region 建構子
        public ExchargeCollectData() { }
        #endregion

        #region 公開屬性
        /// <summary>
        /// 內部名稱
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// 轉換代幣
        /// </summary>
        public string Coin { get; private set; }

        /// <summary>
        /// 獲得收藏品ID
        /// </summary>
        public int Collect01 { get; private set; }
        /// <summary>
        /// 獲得收藏品ID
        /// </summary>
        public int Collect02 { get; private set; }
        /// <summary>
        /// 獲得收藏品ID
        /// </summary>
        public int Collect03 { get; private set; }
        /// <summary>
        /// 獲得收藏品ID
        /// </summary>
        public int Collect04 { get; private set; }
        /// <summary>
        /// 獲得收藏品ID
        /// </summary>
        public int Collect05 { get; private set; }
        /// <summary>
        /// 獲得收藏品ID
        /// </summary>
        public int Collect06 { get; private set; }
        #endregion
    }

    public class ExchargeCollectConfig
    {
        #region 建構子
        public ExchargeCollectConfig(ExchargeCollectData[] pDataList)
        {
            for (int index = 0; index < pDataList.Length; index++)
            {
                // A repeated or null Key throws from Add.
                dataDictionary.Add(pDataList[index].Key, pDataList[index]);
            }

            // The count is taken once here; the dictionary is only filled in this constructor, so
            // the count stays accurate.
            dataCount = dataDictionary.Count;
        }
        #endregion

        #region 公開屬性

        public int dataCount { get; private set; }

        #endregion

        #region 公開函式
        public ExchargeCollectData GetExchargeCollectData(string pName)
        {
            if (dataDictionary.ContainsKey(pName))
            {
                return dataDictionary[pName];
            }

            throw new Exception("Can't find '" + pName + "' in ExchargeCollectConfig.");
        }

        /// <summary>
        /// Scans every entry and compares its key with the number's decimal text, so 7 matches key
        /// "7" but not "07".
        /// </summary>
        public ExchargeCollectData GetExchargeCollectData(int pID)
        {
            foreach (KeyValuePair<string, ExchargeCollectData> dataKeyValue in dataDictionary)
            {
                if (dataKeyValue.Value.Key == pID.ToString())
                {
                    return dataKeyValue.Value;
                }
            }

            // Returns null when no key matches, unlike the string overload.
            return null;
        }
        #endregion

        #region 內部成員
        private Dictionary<string, ExchargeCollectData> dataDictionary = new Dictionary<string, ExchargeCollectData>();
        #endregion
    }
}
