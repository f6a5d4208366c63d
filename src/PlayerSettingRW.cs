/*
 * Reads and writes saved integers through PlayerPrefs; a key never set reads as 0.
 */
using UnityEngine;

public static class PlayerSettingRW
{
    public static int GetPlayerIntValue(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    public static void SetPlayerValue(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}
