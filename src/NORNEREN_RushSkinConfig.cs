/*
 * Serializable asset data holding a list of skin entries, each with a name, a rotation speed and a
 * rotation vector that defaults to (0, 90, 0).
 */
using System.Collections.Generic;

using UnityEngine;
using System;

[System.Serializable]
public class NORNEREN_RushSkinConfig : ScriptableObject
{
    public List<NORNEREN_SkinClass> m_SkinNameList = new List<NORNEREN_SkinClass>();
}

[System.Serializable]
public class NORNEREN_SkinClass
{
    public string name;
    public float rotationSpeed;
    public Vector3 rotetionVec = new Vector3(0, 90, 0);
}
