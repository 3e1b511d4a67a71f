/*
 * Applies the inspector's ambient lighting settings to RenderSettings once at Start, then logs a
 * modulo result.
 */
using UnityEngine;

public class BgColorSetter : MonoBehaviour {
    public int ambientMode = 1;
    public float ambientIntensity = 1f;
    public Color ambientSkyColor = new Color32(0xFF, 0xFF, 0xFF, 0xFF);
    public Color ambientEquatorColor = new Color32(0xB5, 0xB5, 0xB5, 0xFF);
    public Color ambientGroundColor = new Color32(0x7F, 0x7F, 0x7F, 0xFF);

    void Start()
    {
        SetAmbient();
        //关于0%11=0,1%11=1
        int index = 5;
        // The assignment inside the log sets index to 5 % 11, which is 5.
        Debug.Log("5 % 11 = " + (index = index % 11));
    }

    void SetAmbient()
    {
        // Mode 1 sets only the intensity, so the flat colour keeps the scene's value. Mode 2 also
        // sets all three gradient colours. Any other value changes nothing.
        if (ambientMode == 1)//Flat
        {
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Flat;
            RenderSettings.ambientIntensity = ambientIntensity;
        }
        else if (ambientMode == 2)//Trilight
        {
            RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
            RenderSettings.ambientIntensity = ambientIntensity;
            RenderSettings.ambientSkyColor = ambientSkyColor;
            RenderSettings.ambientEquatorColor = ambientEquatorColor;
            RenderSettings.ambientGroundColor = ambientGroundColor;
        }
    }
}
