/*
 * Indexes the skill card records by Key and looks them up the same way as the other configs,
 * throwing on an unknown key. Effect is kept as a plain int and read against SkillCardEffect.
 */
using System;
using System.Collections.Generic;

namespace Rings.Data
{
    /// <summary>
    /// Values follow declaration order (STOP_MOTION 0, SLOW_MOTION 1, ADD_RINGS 2), and these are
    /// the numbers Effect holds. Reordering the members changes what stored Effect values mean.
    /// </summary>
    public enum SkillCardEffect
    {
        STOP_MOTION,
        SLOW_MOTION,
        ADD_RINGS
    }

    /// <summary>
    /// One skill card: Name and Info are localization keys, Effect a SkillCardEffect and Time its
    /// strength (seconds, or rings for ADD_RINGS).
    /// </summary>
    public class SkillCardData
    {
        #region 建構子
        public SkillCardData() { }
        #endregion

        #region 公開屬性
        public string Key { get; private set; }

        public string Icon { get; private set; }

        public string Name { get; private set; }

        public string Info { get; private set; }

        public int Effect { get; private set; }

        public float Time { get; private set; }
        #endregion
    }

    public class SkillCardConfig
    {
        #region 建構子
        public SkillCardConfig(SkillCardData[] pDataList)
        {
            for (int index = 0; index < pDataList.Length; index++)
            {
                // A repeated or null Key makes Add throw and stops the config from building.
                dataDictionary.Add(pDataList[index].Key, pDataList[index]);
            }
        }
        #endregion

        #region 公開函式
        public SkillCardData GetSkillCardData(string pKey)
        {
            if (dataDictionary.ContainsKey(pKey))
            {
                return dataDictionary[pKey];
            }

            // For example, an unknown key "X" gives "Can't find 'X' in SkillCardConfig."
            throw new Exception("Can't find '" + pKey + "' in SkillCardConfig.");
        }
        #endregion

        #region 內部成員
        private Dictionary<string, SkillCardData> dataDictionary = new Dictionary<string, SkillCardData>();
        #endregion
    }
}
