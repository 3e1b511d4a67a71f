// Stand-in for Curvy's CurvyGenerator (FluffyUnderware.Curvy.Generator): the component that builds the
// road mesh from a spline. Without a renderer there is no mesh to build; it is only switched on and off.
using UnityEngine;

namespace FluffyUnderware.Curvy.Generator
{
    public class CurvyGenerator : MonoBehaviour
    {
    }
}
