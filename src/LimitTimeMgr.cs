using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Time-limited unlocks shared by the games: a video trial of a skin, or the anti-addiction hour. Each key
/// keeps its deadline in PlayerPrefs.
/// </summary>
public class LimitTimeMgr : WFramework.WSingleton<LimitTimeMgr>
{
    private const string KeyPrefix = "LimitTime_";

    /// <summary>Starts the key's hour: its deadline is one hour from now.</summary>
    public void SetVideoSkinTime(string key)
    {
        SetVideoSkinDeadline(key, DateTime.Now.AddHours(1).ToString("o", CultureInfo.InvariantCulture));
    }

    /// <summary>Stores the key's deadline; an empty one clears it, so that an expiry is handled once.</summary>
    public void SetVideoSkinDeadline(string key, string deadline)
    {
        PlayerPrefs.SetString(KeyPrefix + key, deadline);
        PlayerPrefs.Save();
    }

    /// <summary>True once the key has a deadline and it has passed; false for a key never set or cleared.</summary>
    public bool CheckVideoSkin(string key)
    {
        string deadline = PlayerPrefs.GetString(KeyPrefix + key, string.Empty);
        if (string.IsNullOrEmpty(deadline)) return false;
        return DateTime.Parse(deadline, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind) <= DateTime.Now;
    }
}
