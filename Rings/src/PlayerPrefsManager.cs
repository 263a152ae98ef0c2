/*
 * Wraps the PlayerPrefs keys used by the game as static typed properties: each getter first writes
 * a default when its key is missing, so a read also creates the entry, and each setter writes
 * straight through. Booleans are kept as ints, 1 for true and 0 for false. DeleteAll removes every
 * key listed here and DeleteGuess only the two RegisterGuess keys.
 */
using UnityEngine;

public class PlayerPrefsManager
{
    #region 建構子
    public PlayerPrefsManager() { }
    #endregion

    #region 公開函式
    /// <summary>
    /// 刪除所有PlayerPrefs
    /// </summary>
    public static void DeleteAll()
    {
        // Deletes only the keys named here, not every PlayerPrefs entry, so a new key must also be
        // added to this list.
        PlayerPrefs.DeleteKey("IsSetLanguage");
        PlayerPrefs.DeleteKey("NowLanguage");
        PlayerPrefs.DeleteKey("IsRegisterFB");
        PlayerPrefs.DeleteKey("IsRegisterGuess");
        PlayerPrefs.DeleteKey("RegisterGuessNum");
        PlayerPrefs.DeleteKey("LastLoginEmail");
		PlayerPrefs.DeleteKey("BGMVolume");
		PlayerPrefs.DeleteKey("SoundVolume");

        Debug.Log("All Use PlayerPrefs Key Delete");
    }

    /// <summary>
    /// 刪除暫訪資料PlayerPrefs
    /// </summary>
    public static void DeleteGuess()
    {
        // Leaves language, login email, FB flag and volumes untouched.
        PlayerPrefs.DeleteKey("IsRegisterGuess");
        PlayerPrefs.DeleteKey("RegisterGuessNum");
    }
    #endregion

    #region  內部屬性
    /// <summary>
    /// 是否設定語言(0沒，1有)
    /// </summary>
    public static bool IsSetLanguage
    {
        get
        {
            if (PlayerPrefs.HasKey("IsSetLanguage") == false)
            {
                PlayerPrefs.SetInt("IsSetLanguage", 0);
            }

            // Any stored value above zero reads as true, so a 2 written elsewhere also counts as
            // set.
            return PlayerPrefs.GetInt("IsSetLanguage") > 0 ? true : false;
        }
        set
        {
            // Setting false stores 0 rather than deleting, so HasKey stays true.
            PlayerPrefs.SetInt("IsSetLanguage", value == true ? 1 : 0);
        }
    }

    /// <summary>
    /// 當前語系
    /// </summary>
    public static string NowLanguage
    {
        get
        {
            if (PlayerPrefs.HasKey("NowLanguage") == false)
            {
                // An unset language reads as the text None, not as null or empty.
                PlayerPrefs.SetString("NowLanguage", "None");
            }

            return PlayerPrefs.GetString("NowLanguage");
        }
        set
        {
            PlayerPrefs.SetString("NowLanguage", value);
        }
    }

    /// <summary>
    /// 是否已經註冊FB(0沒，1有)
    /// </summary>
    public static bool IsRegisterFB
    {
        get
        {
            if (PlayerPrefs.HasKey("IsRegisterFB") == false)
            {
                PlayerPrefs.SetInt("IsRegisterFB", 0);
            }

            return PlayerPrefs.GetInt("IsRegisterFB") > 0 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("IsRegisterFB", value == true ? 1 : 0);
        }
    }

    /// <summary>
    /// 是否已經暫際註冊(0沒，1有)
    /// </summary>
    public static bool IsRegisterGuess
    {
        get
        {
            if (PlayerPrefs.HasKey("IsRegisterGuess") == false)
            {
                PlayerPrefs.SetInt("IsRegisterGuess", 0);
            }

            return PlayerPrefs.GetInt("IsRegisterGuess") > 0 ? true : false;
        }
        set
        {
            PlayerPrefs.SetInt("IsRegisterGuess", value == true ? 1 : 0);
        }
    }

    /// <summary>
    /// 第幾個訪客
    /// </summary>
    public static int RegisterGuessNum
    {
        get
        {
            if (PlayerPrefs.HasKey("RegisterGuessNum") == false)
            {
                PlayerPrefs.SetInt("RegisterGuessNum", 0);
            }

            return PlayerPrefs.GetInt("RegisterGuessNum");
        }
        set
        {
            PlayerPrefs.SetInt("RegisterGuessNum", value);
        }
    }

    /// <summary>
    /// 上次登入的Email
    /// </summary>
    public static string LastLoginEmail
    {
        get
        {
            if (PlayerPrefs.HasKey("LastLoginEmail") == false)
            {
                // A missing email reads as an empty string.
                PlayerPrefs.SetString("LastLoginEmail", string.Empty);
            }
            return PlayerPrefs.GetString("LastLoginEmail");
        }
        set
        {
            PlayerPrefs.SetString("LastLoginEmail", value);
        }
    }

	/// <summary>
	/// 音樂音量
	/// </summary>
	public static float BGMVolume
	{
		get
		{
			if (PlayerPrefs.HasKey("BGMVolume") == false)
			{
				// Volumes default to 1 when missing; no range check happens here, while values
				// written through AudioController are clamped to 0..1 there.
				PlayerPrefs.SetFloat("BGMVolume", 1);
			}
			return PlayerPrefs.GetFloat("BGMVolume");
		}
		set
		{
			PlayerPrefs.SetFloat("BGMVolume", value);
		}
	}

	/// <summary>
	/// 音效音量
	/// </summary>
	public static float SoundVolume
	{
		get
		{
			if (PlayerPrefs.HasKey("SoundVolume") == false)
			{
				PlayerPrefs.SetFloat("SoundVolume", 1);
			}
			return PlayerPrefs.GetFloat("SoundVolume");
		}
		set
		{
			PlayerPrefs.SetFloat("SoundVolume", value);
		}
	}

    #endregion
}
