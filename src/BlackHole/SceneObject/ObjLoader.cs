/*
 * Empty MonoBehaviour with no members or behaviour.
 */
using DalneNor;
using UnityEngine;

namespace BlackHole.SceneObject
{
    public class ObjLoader : MonoBehaviour
    {
        
    }
}
