using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Leaves the current game for another scene (the hub): its kept objects (managers, UI roots, pools) go with
/// the scene's own.
/// </summary>
public static class ClearData
{
    public static void LoadClearScene(string sceneName)
    {
        foreach (GameObject obj in Object.FindObjectsOfType<GameObject>())
        {
            if (obj.transform.parent == null) Object.Destroy(obj);
        }
        SceneManager.LoadScene(sceneName);
    }
}
