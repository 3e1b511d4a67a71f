/*
 * Drives one skin cell. It shows the cell's name, lock, mask and selection marks and activates the
 * child icon named by the skin's FileName_UI. On click it either makes the skin current or opens
 * UnLockView with the skin's details.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DalneNor.Base;

public class SkinSet : MonoBehaviour
{
    public Text Name;
    public Image Select;
    public Image Lock;
    public Image Mask;


    public Skins_BlackHole Skin;

    public Image felix;

    public Button m_Button;
    public SkinNewView m_skinView;

    ServerDataMgr m_ServerDataMgr;
    public bool init = false;
    public void SetValue(Skins_BlackHole skin, SkinNewView skinView)
    {
        // Components are looked up and the click listener added only on the first call, so
        // SkinNewView can call SetValue on every open without stacking listeners. Skin is set only
        // here too: later calls refresh the display from the argument, while clicks keep using the
        // first skin.
        if (!init)
        {
            m_ServerDataMgr = GarvedexGameKernel.Get<ServerDataMgr>();
            m_skinView = skinView;
            Name = transform.Find("Name").GetComponent<Text>();
            Lock = transform.Find("lock").GetComponent<Image>();
            Select = transform.Find("choose").GetComponent<Image>();
            Mask = transform.Find("skinmask").GetComponent<Image>();
            Skin = skin;
            m_Button = transform.GetComponent<Button>();

            m_Button.onClick.AddListener(() =>
            {
                // An unlocked skin becomes current only when the view already has a current cell.
                // With none, the unlock window opens instead, as it does for a locked skin.
                if (Skin.IsUnlocked == 1)
                {
                    if (m_skinView.CurSkin != null)
                    {
                        m_skinView.CurSkin.SetUnSelect();
                        SetSelect();
                        m_skinView.CurSkin = this;
                        m_ServerDataMgr.CurrentSkinID = Skin.ID;
                    }
                    else
                    {
                        UIManager.Instance.OpenUIWindow<UnLockView>();
                        UnLockView.Instance.SetInfo(Skin);
                    }

                }
                else
                {
                    UIManager.Instance.OpenUIWindow<UnLockView>();
                    UnLockView.Instance.SetInfo(Skin);
                }
            });
            init = true;
        }




        Name.text = skin.UIName;
        // Lock and mask show only for IsUnlocked 0; any other value hides them.
        if (skin.IsUnlocked == 0)
        {
            Lock.enabled = true;
            Mask.enabled = true;
        }
        else
        {
            Lock.enabled = false;
            Mask.enabled = false;
        }
        Select.enabled = false;
        if (m_ServerDataMgr.CurrentSkinID == skin.ID)
        {
            Select.enabled = true;
        }

        // A child with that exact name must exist under the cell, or Find returns null and this
        // line throws.
        transform.Find(m_ServerDataMgr.SkinData[skin.ID].FileName_UI).gameObject.SetActive(true);
    }

    public void SetSelect()
    {
        Select.enabled = true;
    }

    public void SetUnSelect()
    {
        Select.enabled = false;
    }
}
