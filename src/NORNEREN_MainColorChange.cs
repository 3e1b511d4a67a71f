/*
 * Each frame paints the ball and road materials one color at full saturation and brightness. Its
 * hue is chosen once in Start as a whole number of degrees from 0 to 359 and scaled to 0–1.
 */
using UnityEngine;

public class NORNEREN_MainColorChange : MonoBehaviour {
    public Renderer m_ball;//球
    public Renderer m_road;//道路
    private float m_Hue;

    void Start()
    {
        m_Hue = Random.Range(0, 360);
    }
    // Update is called once per frame
    void Update () {
        m_ball.material.SetColor("_Color", Color.HSVToRGB(m_Hue / 360, 1, 1));
            m_road.material.SetColor("_Color", Color.HSVToRGB(m_Hue / 360, 1, 1));
    }
}
