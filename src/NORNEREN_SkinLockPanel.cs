/*
 * Popup that shows one ball's unlock info. Awake registers it as the static instance, caches child
 * widgets, closes it on the mask button and starts it hidden. SetInfo reopens it and fills in the
 * sprite and condition text, plus the got mark, which is shown only for an unlocked ball.
 */
using welvabex;
using UnityEngine;
using DG.Tweening;
using DG.Tweening.Core;

public class NORNEREN_SkinLockPanel : MonoBehaviour
{
    public static NORNEREN_SkinLockPanel m_instance = null;

    BallObj m_ballObj;
    UIButton m_btn;
    UISprite m_headSprite;
    UILabel m_condition;
    UISprite m_getSprite;

    private void Awake()
    {
        m_instance = this;
        m_headSprite = transform.Find("bg/BallClone/unlock").GetComponent<UISprite>();
        m_condition = transform.Find("bg/GetLabel/Describe").GetComponent<UILabel>();
        m_getSprite = transform.Find("bg/GetLabel/GetSprite").GetComponent<UISprite>();

        m_btn = transform.Find("mask").GetComponent<UIButton>();
        m_btn.onClick.Add(new EventDelegate(() =>
        {
            gameObject.SetActive(false);
        }));
        // Awake runs only if the object is active at load, so m_instance stays null when the panel
        // starts inactive.
        gameObject.SetActive(false);
    }

    public void SetInfo(BallObj ballObj)
    {
        gameObject.SetActive(true);

        m_ballObj = ballObj;

        m_headSprite.spriteName = ballObj.m_sprite;

        m_getSprite.gameObject.SetActive(!ballObj.m_isLock);

        m_condition.text = ballObj.m_unlockCondition;
    }
}
