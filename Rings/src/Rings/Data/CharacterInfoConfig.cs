/*
 * Indexes character records by their Key for lookup by name; CharacterData has only private
 * setters, so its values can be set only inside the class or by reflection.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rings.Data
{
    public class CharacterData
    {
        #region 建構子
        public CharacterData() { }
        #endregion

        #region 公開屬性
        /// <summary>
        /// 內部名稱
        /// </summary>
        public string Key { get; private set; }

        /// <summary>
        /// 角色名稱
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// 角色訊息
        /// </summary>
        public string Info { get; private set; }
        #endregion
    }

    public class CharacterInfoConfig
    {
        #region 建構子
        public CharacterInfoConfig(CharacterData[] pDataList)
        {
            for (int index = 0; index < pDataList.Length; index++)
            {
                // Add throws on a repeated or null Key, so each record needs a distinct non-null
                // key.
                dataDictionary.Add(pDataList[index].Key, pDataList[index]);
            }
        }
        #endregion

        #region 公開函式
        public CharacterData GetCharacterData(string pName)
        {
            if (dataDictionary.ContainsKey(pName))
            {
                return dataDictionary[pName];
            }

            // A missing name throws rather than returning null, so callers must pass a known key.
            throw new Exception("Can't find '" + pName + "' in CharacterInfoConfig.");
        }
        #endregion

        #region 內部成員
        private Dictionary<string, CharacterData> dataDictionary = new Dictionary<string, CharacterData>();
        #endregion
    }
}
