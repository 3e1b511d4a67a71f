using UnityEngine;

/// <summary>
/// The hub's launcher state, shared by the games that the hub starts: "0" when a game runs on its own,
/// "1" when the hub scene "MainScene" started it.
/// </summary>
public class MainSceneGameLoder : MonoBehaviour
{
    public static string data = "0";
}
