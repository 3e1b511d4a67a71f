/*
 * Drives one day entry of a seven-day sign line. Awake caches child objects by path and hides the
 * got-day view; SetGet switches straight to the got state, and SetEffectGet reaches the same state
 * in timed steps with effects. Both effect objects are turned off on disable and by
 * SetEffectNotActivity.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using DG.Tweening;

public class NORNEREN_SignLine : MonoBehaviour
{
    public enum NORNEREN_SignDate
    {
        One = 1,
        Two = 2,
        Three = 3,
        Four = 4,
        Five = 5,
        Six = 6,
        Seven = 7
    };

    public NORNEREN_SignDate m_SignDate;


    GameObject ZZeffect;
    GameObject QDeffect;
    UISprite QDSprite;
    GameObject GetDay;
    GameObject NotGetDay;
    private void Awake()
    {
        // The child paths are fixed; if one is missing, Find returns null and the .gameObject
        // access throws.
        ZZeffect = transform.Find("GetDay/JewelButton/qiandao").gameObject;
        QDeffect = transform.Find("GetDay/Get/qiandao_2").gameObject;

        QDSprite = transform.Find("GetDay/Get").GetComponent<UISprite>();
        GetDay = transform.Find("GetDay").gameObject;
        NotGetDay = transform.Find("NotGetDay").gameObject;
        GetDay.SetActive(false);
    }

    public void SetGet()
    {
        NotGetDay.SetActive(false);
        GetDay.SetActive(true);
        QDSprite.enabled = true;
    }

    public void SetEffectGet()
    {
        StartCoroutine(PlayEffect());
    }

    IEnumerator PlayEffect()
    {
        // The sprite is hidden first, so the got view appears without its icon and the icon
        // returns 0.5 s after the first effect starts.
        QDSprite.enabled = false;
        yield return new WaitForSeconds(0.5f);
        NotGetDay.SetActive(false);
        GetDay.SetActive(true);

        QDeffect.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        ZZeffect.SetActive(true);
        QDSprite.enabled = true;
        yield return new WaitForSeconds(0.5f);
    }

    private void OnDisable()
    {
        ZZeffect.SetActive(false);
        QDeffect.SetActive(false);
    }

    public void SetEffectNotActivity()
    {
        ZZeffect.SetActive(false);
        QDeffect.SetActive(false);
    }
}
