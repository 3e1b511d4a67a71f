/*
 * Counts down the remaining unlock time of one ad-unlocked skin, shows it in LimitTxt and locks
 * the skin again when the time runs out. Init reads the skin's deadline from LocalDataMgr and
 * turns it into seconds left. Start then launches CountTime, which ticks once per second and
 * restarts itself until the time reaches zero.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BlackHole.Managers;
using BlackHole.Util;
using DalneNor.Base;
using UnityEngine;
using UnityEngine.UI;

public class LimitCountTime : MonoBehaviour
{
    public Text LimitTxt;
    public Image Mask;
    public Image Lock;
    /// <summary>
    /// Handle of the running one-second coroutine; each tick replaces it with the handle of the
    /// next one.
    /// </summary>
    private Coroutine _count;
    private string _skinId;
    private DateTime _dateTime;
    private float _lastTime;
    private void OnEnable()
    {
        
    }
    private void Start()
    {
        this.LimitTxt.gameObject.SetActive(true);
        StartCountTime();
    }

    private void Update()
    {
        
    }
    
    public void Init(string id)
    {
        _skinId         = id;
        this.LimitTxt   = transform.Find("TimeTxt").GetComponent<Text>();
        this.Mask       = transform.Find("skinmask").GetComponent<Image>();
        this.Lock       = transform.Find("lock").GetComponent<Image>();
        _dateTime       = GarvedexGameKernel.Get<LocalDataMgr>().GetVideoSkinDeadline(_skinId);
        // Seconds left, kept as a float; FormatTwoTime gets it cast to int, which drops the
        // fraction, so 59.8 shows as 59.
        _lastTime       =TimeTools.GetBetweenSec(DateTime.Now, _dateTime);
        
        LimitTxt.text = TimeTools.FormatTwoTime((int)_lastTime);
    }

    /// <summary>
    /// One tick: after a one-second wait it takes one second off and then either saves the new
    /// value and restarts itself, or expires, so 3 seconds left gives three ticks. On expiry it
    /// hides the text, stores zero, marks the skin not unlocked, falls back to skin id "2001" if
    /// this skin was selected, and shows the mask and lock.
    /// </summary>
    IEnumerator CountTime()
    {
        yield return new WaitForSeconds(1);
        _lastTime -= 1;
        if (_lastTime<=0)
        {
            _lastTime = 0;
            LimitTxt.gameObject.SetActive(false);
            GarvedexGameKernel.Get<LocalDataMgr>().SetVideoSkinTime(_skinId,0);
            GarvedexGameKernel.Get<ServerDataMgr>().SetSkinUnlockStatus(_skinId,false);

            if (GarvedexGameKernel.Get<ServerDataMgr>().CurrentSkinID == _skinId)
            {
                GarvedexGameKernel.Get<ServerDataMgr>().CurrentSkinID = "2001";
            }
            SetLock();
        }
        else
        {
            LimitTxt.text = TimeTools.FormatTwoTime((int)_lastTime);
            GarvedexGameKernel.Get<LocalDataMgr>().SetVideoSkinTime(_skinId,_lastTime);
            StartCountTime();
        }
    }

    private void SetLock()
    {
        Mask.enabled = true;
        Lock.enabled = true;
    }
    
    private void StartCountTime()
    {
        _count = StartCoroutine(CountTime());
    }

    private void StopCountTime()
    {
        StopCoroutine(_count);
    }

    private void OnDisable()
    {
        
    }
}
