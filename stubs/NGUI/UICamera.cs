// Stand-in for NGUI's UICamera: tells whether the pointer is over a widget. With no layout to hit-test,
// a widget counts as under the pointer on the frame it takes a click and on the frame after.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    private static int sClickFrame = -10;

    /// <summary>
    /// True when a widget took a click this frame or the frame before, so a tap on the UI does not
    /// reach the game.
    /// </summary>
    public static bool Raycast(Vector3 inPos)
    {
        int framesSince = Time.frameCount - sClickFrame;
        return framesSince >= 0 && framesSince <= 1;
    }

    internal static void NoteClick()
    {
        sClickFrame = Time.frameCount;
    }
}
