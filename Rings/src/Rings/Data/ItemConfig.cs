/*
 * Indexes the collect item records by ID so a record can be found by number. Looking up an ID with
 * no record throws rather than returning null.
 */
using System;
using System.Collections.Generic;

namespace Rings.Data
{
    /// <summary>
    /// One collect item; its prize prefab is Prefab/Prizes/Group/Name.
    /// </summary>
    public class ItemData
    {
        #region 建構子
        public ItemData() { }
        #endregion

        #region 公開屬性
        public int ID { get; private set; }

        public string Group { get; private set; }

        public string Name { get; private set; }
        #endregion
    }

    public class ItemConfig
    {
        #region 建構子
        public ItemConfig(ItemData[] pDataList)
        {
            for (int index = 0; index < pDataList.Length; index++)
            {
                // Dictionary.Add throws on a repeated ID, so two records with the same ID stop the
                // whole config from building.
                dataDictionary.Add(pDataList[index].ID, pDataList[index]);
            }
        }
        #endregion

        #region 公開函式
        public ItemData GetItemData(int pID)
        {
            if (dataDictionary.ContainsKey(pID))
            {
                return dataDictionary[pID];
            }

            // For example, pID 7 with no record gives "Can't find '7' in ItemConfig."
            throw new Exception("Can't find '" + pID + "' in ItemConfig.");
        }
        #endregion

        #region 內部成員
        private Dictionary<int, ItemData> dataDictionary = new Dictionary<int, ItemData>();
        #endregion
    }
}
