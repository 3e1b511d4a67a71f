/// <summary>
/// Field-only record pairing an ID and name with an idle animation type.
/// </summary>
public class Props_CharacterState
{
    public string ID;
    public string Name;
    public int IdleAnimType;    //0代表無動作，1代表呼吸動畫，2代表睡覺動畫  
}
