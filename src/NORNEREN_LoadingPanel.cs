/*
 * Loading screen that starts an async load of the scene named by the first Show argument and eases
 * a slider toward its progress. Scene activation is held back. Unity's progress stops at 0.9 while
 * activation is held, so Update treats 0.9 as done. Once the slider reads 100, it shows
 * CameraMask. That UI's callback hides this panel and lets the scene activate.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class NORNEREN_LoadingPanel : NORNEREN_UIBase {
    private AsyncOperation operation;
    public UISlider loadingSlider;//加载进度条
    private float targetValue;
    private float loadingSpeed = 1;
    public override void Initialize()
    {
        
    }
    public override void RegistEvent()
    {
        
    }
    public override void Show(bool isResident,ShowCB showCB, params object[] args)
    {
        base.Show(isResident, showCB,args);
        loadingSlider.value = 0;
        StartCoroutine(LoadAsyScene((string)args[0]));
    }
     IEnumerator LoadAsyScene(string sceneName)
    {
       
        operation = SceneManager.LoadSceneAsync(sceneName);
        operation.allowSceneActivation = false;//加载完成后是否显示
        yield return operation;
    }
    void Update()
    {
        // operation is set by the coroutine that Show starts, so Update relies on Show having run
        // first.
        targetValue = operation.progress;
        if (operation.progress >= 0.9f)
        {
            targetValue = 1;
        }
        if (targetValue != loadingSlider.value)
        {
            // Each frame closes a Time.deltaTime share of the gap; at 60 fps that is about 1/60.
            // The snap below ends the slow tail once the gap is under 0.01.
            loadingSlider.value= Mathf.Lerp(loadingSlider.value, targetValue, Time.deltaTime*loadingSpeed);
            if (Mathf.Abs(loadingSlider.value - targetValue) < 0.01f)
            {
                loadingSlider.value = targetValue;
            }
        }
        // The product is truncated, so only a value of exactly 1 gives 100; 0.999 gives 99. The
        // check repeats every frame while the panel stays active.
        if ((int)(loadingSlider.value*100)==100)
        {
            
                NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.ShowUI(UINameEnum.CameraMask, true,()=>
                {
                    NORNEREN_MonoSingleton<NORNEREN_UIManager>.GetInstance.HideUI(UINameEnum.LoadingPanel, null);
                    operation.allowSceneActivation = true;//加载完成后是否显示
                });
                
        }
    }
    public override void UnInitialize()
    {
       
    }
    public override void UnRegistEvent()
    {
      
    }
}
