/*
 * Records the last launch day in PlayerPrefs and, on the first launch of a new calendar day, calls
 * LimitTimeMgr.SetVideoSkinTime with the "OneHour" key. Ten seconds after Start it requests the
 * anti-addiction info. It shows antiPanel when CheckVideoSkin("OneHour") is true while isOpen is
 * set. isOpen is written by the request's callback and read by both the immediate check and a
 * timer callback. CloseAntiPanel only hides the panel.
 */
using System;
using Timers;
using UnityEngine;
using WFramework;

public class AntiAddictionCol : MonoBehaviour
{
    public GameObject antiPanel;
    /// <summary>
    /// Starts false. The callback sets it true for result codes 0, 2 and 3, and for code 1 only
    /// when age is under 18; any other code leaves it unchanged.
    /// </summary>
    bool isOpen;

    void Start()
    {
        // Invoke finds the method by its name string, so renaming FangChenMi stops it from being
        // called.
        Invoke("FangChenMi", 10);
        // A mismatch in year, month or day, or no stored year at all, takes a branch that stores
        // today and calls SetVideoSkinTime. Only a relaunch on the same day skips both. The logged
        // 1 to 4 tells which branch ran.
        if (PlayerPrefs.HasKey("Anti_Year"))
        {
            if (PlayerPrefs.GetInt("Anti_Year") == System.DateTime.Now.Year)
            {
                if (PlayerPrefs.GetInt("Anti_Month") == System.DateTime.Now.Month)
                {
                    if (PlayerPrefs.GetInt("Anti_Day") != System.DateTime.Now.Day)
                    {
                        Debug.Log(System.DateTime.Now + "_" + 1);
                        PlayerPrefs.SetInt("Anti_Year", System.DateTime.Now.Year);
                        PlayerPrefs.SetInt("Anti_Month", System.DateTime.Now.Month);
                        PlayerPrefs.SetInt("Anti_Day", System.DateTime.Now.Day);
                        WSingleton<LimitTimeMgr>.Instance.SetVideoSkinTime("OneHour");
                    }                    
                }
                else
                {
                    Debug.Log(System.DateTime.Now + "_" + 2);
                    PlayerPrefs.SetInt("Anti_Year", System.DateTime.Now.Year);
                    PlayerPrefs.SetInt("Anti_Month", System.DateTime.Now.Month);
                    PlayerPrefs.SetInt("Anti_Day", System.DateTime.Now.Day);
                    WSingleton<LimitTimeMgr>.Instance.SetVideoSkinTime("OneHour");
                }
            }
            else
            {
                Debug.Log(System.DateTime.Now + "_" + 3);
                PlayerPrefs.SetInt("Anti_Year", System.DateTime.Now.Year);
                PlayerPrefs.SetInt("Anti_Month", System.DateTime.Now.Month);
                PlayerPrefs.SetInt("Anti_Day", System.DateTime.Now.Day);
                WSingleton<LimitTimeMgr>.Instance.SetVideoSkinTime("OneHour");
            }
        }
        else
        {
            Debug.Log(System.DateTime.Now + "_" + 4);
            PlayerPrefs.SetInt("Anti_Year", System.DateTime.Now.Year);
            PlayerPrefs.SetInt("Anti_Month", System.DateTime.Now.Month);
            PlayerPrefs.SetInt("Anti_Day", System.DateTime.Now.Day);
            WSingleton<LimitTimeMgr>.Instance.SetVideoSkinTime("OneHour");
        }
    }

    private void FangChenMi()
    {
        welvabex.OnGetAntiAddictionInfoCallback anti_callback = new welvabex.OnGetAntiAddictionInfoCallback((int resultCode, string realName, int age) =>
        {
            Debug.Log(resultCode + "_" + age);
            switch (resultCode)
            {
                case 0:
                    Debug.Log("未接入防沉迷系统");
                    isOpen = true;
                    break;
                case 1:
                    Debug.Log("防沉迷认证成功");
                    // Example: code 1 with age 17 sets isOpen true, while age 18 or over sets it
                    // false, so the panel stays hidden.
                    if (age < 18)
                    {
                        isOpen = true;
                    }
                    else
                    {
                        isOpen = false;
                    }
                    break;
                case 2:
                    Debug.Log("防沉迷认证失败，但还可以继续玩游戏");
                    isOpen = true;
                    break;
                case 3:                   
                    Debug.Log("防沉迷认证失败,不准继续游戏");
                    isOpen = true;
                    break;
            }
        });
        welvabex.LyGames.doGetAntiAddictionInfo(anti_callback);
        
        // This check runs right after doGetAntiAddictionInfo returns, so it sees isOpen as the
        // callback has left it by then.
        if (WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin("OneHour") && isOpen)
        {
            antiPanel.SetActive(true);
        }
        else
        {           
            MonoSingleton<TimersManager>.Instance.SetLoopableTimer(this, 10f, () =>
            {
                if (WSingleton<LimitTimeMgr>.Instance.CheckVideoSkin("OneHour") && isOpen)
                {
                    antiPanel.SetActive(true);
                    // Clearing isOpen after the panel is shown keeps later timer callbacks from
                    // showing it again.
                    isOpen = false;
                }
            });
        }


    }

    public void CloseAntiPanel()
    {
        antiPanel.SetActive(false);
    }

}
