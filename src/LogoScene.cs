/*
 * ShowLogo waits until the current animation state on layer 0 has played through once, freezes the
 * animator, then loads the main scene by name.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LogoScene : MonoBehaviour
{
    public Animator logoAni;

    public void ShowLogo()
    {
        StartCoroutine(ShowLogoCoroutine());
    }

    private IEnumerator ShowLogoCoroutine()
    {
        yield return new WaitUntil(() => logoAni.GetCurrentAnimatorStateInfo(0).normalizedTime >= 1);
        logoAni.speed = 0; // 暂停动画播放
        SceneManager.LoadScene("SWJMMainScence");
    }

}
