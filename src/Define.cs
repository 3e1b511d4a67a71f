/*
 * Holds constant tag strings for the player, main camera and start position.
 */
using UnityEngine;

public class Define
{
    public static readonly string PlayerTag = "Player";

    public static readonly string MainCameraTag = "MainCamera";

    public static readonly string StartPosTag = "StartPos";
}
