/*
 * Flags text that contains any entry of a fixed list of banned words, by uppercasing the input and
 * testing each entry as a substring.
 */
using System;
using System.Linq;
using UnityEngine;

public class BanWords
{
    #region 內部定義

	public BanWords()
	{
	}
    #endregion

    #region 私有屬性

    private static string[] Ban = new string[]
    {
        "操", "屌", "幹", "淦", "嫩", "你老師", "你媽", "你娘", "你爹", "你爸",
        "他媽", "他爸", "她媽", "她爸", "它媽", "它爸", "他爹", "他娘", "她爹", "她娘",
        "它爹", "它娘", "雞掰", "雞雞", "三小", "老二", "射精",
        "FUCK", "NIGGER", "SUCK", "SHIT", "IDIOT"
    };
    #endregion

    #region 公開函式
    public static bool HasBanWords(string checkstring)
    {
        bool is_bad = false;

	// Uppercasing lets the Latin entries, stored in capitals, match any letter case; Contains
	// matches anywhere, so longer words holding an entry count too, and a null argument throws
	// here.
	checkstring = checkstring.ToUpper();

        for (int index = 0; index < Ban.Length; ++index)
        {
            if (checkstring.Contains(Ban[index]))
            {
                is_bad = true;
                break;
            }
        }

        return is_bad;
    }

    #endregion
}
