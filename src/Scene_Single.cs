/// <summary>
/// Field-only record holding a scene ID and its array of prefab strings.
/// </summary>
public class Scene_Single
{
    public string SceneID;
    public string[] Prefabs;
}
