/*
 * Hides its GameObject on Start and turns it back on after delayTime seconds through a named
 * Invoke.
 */
using UnityEngine;
using WFramework;
using WFramework.Modules;
using WFramework.Managers;
using WFramework.Pool;

public class Delay : MonoBehaviour
{
    public float delayTime = 1;
    private void Start()
    {
        gameObject.SetActive(false);
        Invoke("DelayFunc", delayTime);
    }

    private void DelayFunc()
    {
        gameObject.SetActive(true);
    }
   
}
