/*
 * Lists every skin in ServerDataMgr.SkinData as a cell in a content area and marks the current
 * skin as selected. OnInit clones the template cell once per entry and keeps the cells in
 * ListSkinSet. OnOpen walks SkinData again in the same order to refresh each cell and attach
 * limited-time countdowns. Selection changes are made by the SkinSet cells, which write back to
 * CurSkin.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DalneNor.Base;

public class SkinNewView : UIWindowBase
{

    public GameObject skinbackground;
    public GameObject Limit;
    public Button allclose_Button;
    public Transform Skin;


    /// <summary>
    /// Cell of the currently chosen skin; SkinSet swaps it when the player picks another unlocked
    /// skin.
    /// </summary>
    public SkinSet CurSkin;
    List<SkinSet> ListSkinSet = new List<SkinSet>();

    public SkinNewViewMediator m_SkinNewViewMediator;
    public override void OnInit()
    {
        // The mediator gets no view and is not registered with the facade; it is used only for its
        // ServerDataMgr and its close handler.
        m_SkinNewViewMediator = new SkinNewViewMediator(typeof(SkinNewViewMediator).Name, null);
        skinbackground = transform.Find("all-background/Skin/Content/skinbackground").gameObject;
        allclose_Button = transform.Find("allclose_Button").GetComponent<Button>();
        Skin = transform.Find("all-background/Skin/Content").transform;
        Limit = skinbackground.transform.Find("Limit").gameObject;

        foreach (var item in m_SkinNewViewMediator.ServerDataMgr.SkinData)
        {
            // Each clone is activated explicitly, whatever state the template is in.
            GameObject cell = Instantiate(skinbackground);
            cell.transform.SetParent(Skin);
            cell.transform.localPosition = Vector3.one;
            cell.SetActive(true);
            SkinSet skinSet = cell.GetComponent<SkinSet>();
            skinSet.SetValue(item.Value, this);
            // SetValue has already lit the selection mark for this entry; CurSkin is recorded here
            // so a later pick can clear it.
            if (item.Value.ID == m_SkinNewViewMediator.ServerDataMgr.CurrentSkinID)
            {
                CurSkin = skinSet;
                CurSkin.SetSelect();
            }

            ListSkinSet.Add(skinSet);
        }
    }



    public override void OnOpen()
    {
        allclose_Button.onClick.AddListener(CloseBtnEvent);
        int i = 0;
        foreach (var item in m_SkinNewViewMediator.ServerDataMgr.SkinData)
        {
            // Cells are matched to entries by position, so this relies on SkinData enumerating in
            // the same order and count as in OnInit. An extra entry would index past the end of
            // ListSkinSet.
            SkinSet skinSet = ListSkinSet[i];
            skinSet.SetValue(item.Value, this);
            // Entries whose first unlock condition is 6 get a countdown while their stored video
            // time is above zero, and their cell shows its Limit marker.
            if (item.Value.UnlockConds1[0] == 6)
            {
                float time = GarvedexGameKernel.Get<LocalDataMgr>().GetVideoSkinTime(item.Value.ID);
                skinSet.transform.Find("Limit").gameObject.SetActive(true);
                if (time > 0)
                {
                    LimitCountTime temp = skinSet.gameObject.AddComponent<LimitCountTime>();
                    temp.Init(item.Value.ID);
                }
            }

            if (item.Value.ID == m_SkinNewViewMediator.ServerDataMgr.CurrentSkinID)
            {
                CurSkin = skinSet;
                CurSkin.SetSelect();
            }

            i += 1;
        }

        GarvedexGameKernel.Get<LocalDataMgr>().CheckVideoSkin();
    }
    void CloseBtnEvent()
    {
        m_SkinNewViewMediator.CloseBtnEvent();
    }

    public override void OnClose()
    {
        allclose_Button.onClick.RemoveAllListeners();
    }
}
