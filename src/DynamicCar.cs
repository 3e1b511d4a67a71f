/// <summary>
/// Field-only record of spawn and despawn points, car IDs, timings and speed.
/// </summary>
public class DynamicCar
{
    public string SpawnPoint;
    public string DespawnPoint;
    public string[] CarID;
    public int InitialTime;
    public int RefreshTime;
    public double Speed;
}
