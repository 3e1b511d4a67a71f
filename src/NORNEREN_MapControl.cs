/*
 * Drives scene changes in two steps. MapToJump records the target scene name and starts the
 * GameControl screen fade. When RUSH_CAMERA_FADEOUT is broadcast, OnMapJump unloads unused assets
 * and loads that scene. Each active-scene change then updates the current name, clears the pending
 * one and destroys all UI. An optional per-jump callback is attached to activeSceneChanged and
 * removed again by the sceneLoaded handler.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Events;

public class NORNEREN_MapControl : NORNEREN_CSharpSingleton<NORNEREN_MapControl>, NORNEREN_IInitialize
{
    /// <summary>
    /// Holds at most one caller callback; the sceneLoaded handler unsubscribes whatever is stored
    /// here at that moment and clears it.
    /// </summary>
    UnityAction<Scene, Scene> m_jumpSceneCB;
    string m_curScene;
    string m_nextScene;

    public void Initialize()
    {
        m_curScene = SceneManager.GetActiveScene().name;
        // Initialize runs once through the singleton, so the subscriptions are added once;
        // OnMapJump then runs on every broadcast of this event.
        NORNEREN_EventCenter.AddListener(EGameEvent.RUSH_CAMERA_FADEOUT, new Callback(OnMapJump));
        SceneManager.activeSceneChanged += OnMapJumped;
        SceneManager.sceneLoaded += (Scene a, LoadSceneMode b) =>
        {
            if (m_jumpSceneCB != null)
            {
                SceneManager.activeSceneChanged -= m_jumpSceneCB;
                m_jumpSceneCB = null;
            }
        };
    }


    public void MapToJump(NORNEREN_SceneType sceneType)
    {
        // Compares with the previous request, since m_nextScene is only set below; the jump goes
        // ahead either way.
        if (m_curScene == m_nextScene)
        {
            Debug.Log("curScene is equals nextScene   ==  " + m_curScene);
        }
        // The enum member name is used as the scene name, so each NORNEREN_SceneType name must match a
        // scene in the build.
        m_nextScene = sceneType.ToString();
        // The scene load happens later, in OnMapJump, once the fade-out event is broadcast, not
        // here.
        NORNEREN_MonoSingleton<GameControl>.GetInstance.StartScreenFade();

    }

    public void MapToJump(NORNEREN_SceneType sceneType, UnityAction<Scene, Scene> jumpSceneCB)
    {
        if (m_curScene == m_nextScene)
        {
            Debug.Log("curScene is equals nextScene   ==  " + m_curScene);
        }
        m_nextScene = sceneType.ToString();
        if (jumpSceneCB != null)
        {
            m_jumpSceneCB = jumpSceneCB;
            // Added alongside OnMapJumped, so both run on the next active-scene change.
            SceneManager.activeSceneChanged += m_jumpSceneCB;
        }
        NORNEREN_MonoSingleton<GameControl>.GetInstance.StartScreenFade();
    }

    //跳转窗口
    private void OnMapJump()
    {
        // Frees assets no longer referenced before the new scene is loaded in single mode.
        Resources.UnloadUnusedAssets();
        SceneManager.LoadScene(m_nextScene);
    }
    //跳转完成
    private void OnMapJumped(Scene laseScene, Scene curScene)
    {
        m_curScene = curScene.name;
        m_nextScene = null;
        // Runs on every active-scene change, including ones not started by MapToJump, so all UI is
        // destroyed on any scene switch.
        NORNEREN_UIManager.GetInstance.DestroyAll();
    }

    public void UnInitialize()
    {
    }

}
