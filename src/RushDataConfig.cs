/*
 * Holds the Rush mode's tuning values as a ScriptableObject asset: plain public floats that Unity
 * serializes and the editor sets, with no logic of its own.
 */
using UnityEngine;

/// <summary>
/// The Rush tuning asset (NORNEREN/DataConfig/RushDataConfig): speeds, lane change, camera rig and glow.
/// </summary>
public class RushDataConfig : ScriptableObject
{
    public float speed;
    public float speed_up_speed;
    public float speed_up_time;
    public float speed_up_top;
    public float speed_rotational;
    public float sideway_speed;
    public float camera_sideway;
    public float camera_delay;
    public float camera_speed;
    public float camera_distance;
    public float camera_distance_up;
    public float camera_angle;
    public float object_position_Up;
    public float object_position_forward;
    public float camera_glow11_1;
    public float camera_glow11_2;
    public float camera_glow11_3;
    public float time_end_fadeout;
}
