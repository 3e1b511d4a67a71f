/// <summary>
/// The mode scenes; each name is the scene's name.
/// </summary>
public enum NORNEREN_SceneType
{
    RushScene,
    JumpyBallScene,
}
