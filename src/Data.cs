/*
 * Persists player progress through EncryptedPlayerPrefs: gold, the audio setting, top and
 * cumulative score, play count, tutorial state, last picked character and per-character unlocks.
 * Each property reads or writes storage on every access, with no field kept here in between.
 */
using UnityEngine;

public class Data : MonoSingleton<Data> {

    public int Gold
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("Gold");
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("Gold", value);
        }
    }

    /// <summary>
    /// GameManager.Awake treats 1 as sound off and any other value as sound on.
    /// </summary>
    public int IsAudio
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("IsAudio");
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("IsAudio", value);
        }
    }

    /// <summary>
    /// GameManager.Gameover writes this only when the round's Count is greater than the stored
    /// value.
    /// </summary>
    public int TopScore
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("TopScore");
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("TopScore", value);
        }
    }

    public int PlayCount
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("PlayCount");
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("PlayCount", value);
        }
    }

    public int Tutorial
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("Tutorial");
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("Tutorial", value);
        }
    }

    public int CumulativeScore
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("CumulativeScore");
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("CumulativeScore", value);
        }
    }

    /// <summary>
    /// Champoin, the first character, is always unlocked; any other type needs its stored string to
    /// be exactly "True", so a missing key counts as locked.
    /// </summary>
    public bool CharacterCheck(CharType CharTypes)
    {
        if (CharTypes == CharType.Champoin)
        {
            return true;
        }
        else if (EncryptedPlayerPrefs.GetString(CharTypes.ToString()) == "True")
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Unlocks are stored as the strings "True" or "False" under the enum value's name, which is
    /// exactly what CharacterCheck compares against.
    /// </summary>
    public void CharacterSet(CharType CharTypes, bool T)
    {
        if (T)
        {
            EncryptedPlayerPrefs.SetString(CharTypes.ToString(), "True");
        }
        else
        {
            EncryptedPlayerPrefs.SetString(CharTypes.ToString(), "False");
        }
    }

    public int LastCharPick
    {
        get
        {
            return EncryptedPlayerPrefs.GetInt("LastCharPick");
        }
        set
        {
            EncryptedPlayerPrefs.SetInt("LastCharPick", value);
        }
    }
}
