/*
 * Serializable sprite and color pair that Unity can show in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class SkinData_Default
{
    public Sprite skinSprite;
    public Color skinColor;
}
