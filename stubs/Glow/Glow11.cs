// Stand-in for Glow11 (namespace Glow11): the camera glow effect. There is no renderer, so the
// component only holds its strengths, which the game fades in and out.
using UnityEngine;

namespace Glow11
{
    public class Glow11 : MonoBehaviour
    {
        public Settings settings = new Settings();
    }

    public class Settings
    {
        public float innerStrength = 1f;
        public float outerStrength = 1f;
        public float boostStrength = 1f;
    }
}
