/*
 * Indexes the pay store records by their string Key. GetPayStoreData returns the record for a key,
 * or throws if there is none, so callers never get null back.
 */
using System;
using System.Collections.Generic;

namespace Rings.Data
{
    /// <summary>
    /// One pay store item: Title is a localization key, USDCost the price as shown.
    /// </summary>
    public class PayStoreData
    {
        #region 建構子
        public PayStoreData() { }
        #endregion

        #region 公開屬性
        public string Key { get; private set; }

        public string Title { get; private set; }

        public string USDCost { get; private set; }
        #endregion
    }

    public class PayStoreConfig
    {
        #region 建構子
        public PayStoreConfig(PayStoreData[] pDataList)
        {
            for (int index = 0; index < pDataList.Length; index++)
            {
                // A repeated Key makes Add throw, and so does a null Key, so each record needs a
                // distinct non-null key.
                dataDictionary.Add(pDataList[index].Key, pDataList[index]);
            }
        }
        #endregion

        #region 公開函式
        public PayStoreData GetPayStoreData(string pKey)
        {
            // ContainsKey throws on a null pKey before the message below is ever built.
            if (dataDictionary.ContainsKey(pKey))
            {
                return dataDictionary[pKey];
            }

            throw new Exception("Can't find '" + pKey + "' in PayStoreConfig.");
        }
        #endregion

        #region 內部成員
        private Dictionary<string, PayStoreData> dataDictionary = new Dictionary<string, PayStoreData>();
        #endregion
    }
}
