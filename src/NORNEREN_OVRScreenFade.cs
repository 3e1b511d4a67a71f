/*
 * Full-screen white mask with a collider. Show with a callback fades alpha from 0.1 to 1 over 0.8
 * s. At full white it enables the collider and runs the callback, then fades to 0 over 1 s after a
 * 0.2 s delay. Show without a callback starts fully white and fades out after 1 s. While show is
 * set, Update turns the collider off once alpha drops below 0.4.
 */
using DG.Tweening;
using UnityEngine;


public class NORNEREN_OVRScreenFade : NORNEREN_UIBase
{
    
    public UISprite m_camerMask;  //防止摄像头抖动
    private bool show;
    private Collider myCollider;
    public override void RegistEvent()
    {
        
    }
    public override void UnRegistEvent()
    {
        
    }
    public override void Initialize()
    {
        // Initialize must run before either Show, because both use myCollider.
        myCollider = transform.Find("CameraMask").GetComponent<Collider>();
    }
    void Update()
    {
        if (show)
        {
            if (m_camerMask.color.a<0.4f)
            {
                myCollider.enabled = false;
                // Clearing the flag stops the check until the next Show sets it again.
                show = false;
            }
        }
    }
    public override void Show(bool isResident, ShowCB showCB)
    {
        base.Show(isResident, showCB);
        m_camerMask = transform.Find("CameraMask").GetComponent<UISprite>();
        m_camerMask.color = new Color(1, 1, 1, 0.1f);

        DOTween.To(() => m_camerMask.color, value => { m_camerMask.color = value; }, new Color(1, 1, 1, 1), 0.8f).onComplete += ()=> {
            show = true;
            // The color is set to full white again so the callback runs on a fully opaque mask.
            m_camerMask.color = new Color(1, 1, 1, 1);
            myCollider.enabled = true;
            showCB();
            DOTween.To(() => m_camerMask.color, value => { m_camerMask.color = value; }, new Color(1, 1, 1, 0f), 1).SetDelay(0.2f);
        };
    }
    
    public override void Show(bool isResident)
    {
        base.Show(isResident);
        m_camerMask = transform.Find("CameraMask").GetComponent<UISprite>();
        m_camerMask.color = new Color(1, 1, 1, 1f);
        myCollider.enabled = true;
        show = true;
        DOTween.To(() => m_camerMask.color, value => { m_camerMask.color = value; }, new Color(1, 1, 1, 0f), 1).SetDelay(1f);
    }

    public override void UnInitialize()
    {
    }
}
