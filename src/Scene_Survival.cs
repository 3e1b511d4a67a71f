/// <summary>
/// Field-only record of a scene ID plus an array of prefab strings.
/// </summary>
public class Scene_Survival
{
    public string SceneID;
    public string[] Prefabs;
}
