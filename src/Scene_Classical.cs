/// <summary>
/// Field-only record pairing a scene ID with an array of prefab strings.
/// </summary>
public class Scene_Classical
{
    public string SceneID;
    public string[] Prefabs;
}
