/*
 * Recolors every renderer named "cone" below this object each LateUpdate. The hue, saturation and
 * value come from NORNEREN_RushGameControl.inistace. Awake collects these renderers only once, so
 * cones added later are not recolored.
 */
using System.Collections.Generic;
using UnityEngine;

//修改皮肤的时候把锥桶也改变
public class NORNEREN_BarrierSkinChange : MonoBehaviour
{
    public Renderer[] m_materialsArray;
    public List<Renderer> m_rendererList = new List<Renderer>();
    void Awake()
    {
        m_materialsArray = GetComponentsInChildren<Renderer>();
        for (int i = 0; i < m_materialsArray.Length; i++)
        {
            if (m_materialsArray[i].name == "cone")
            {
                m_rendererList.Add(m_materialsArray[i]);
            }
        }
    }
    public void UpdateColor()
    {
        for (int i = 0; i < m_rendererList.Count; i++)
        {
            // Hue is on a 0–360 scale, while saturation and value are on 0–255; each is scaled to
            // 0–1 for HSVToRGB. Hue 180 with saturation and value of 255 gives cyan. Reading
            // .material gives each renderer its own material instance.
            m_rendererList[i].material.SetColor("_Color", Color.HSVToRGB(NORNEREN_RushGameControl.inistace.m_Hue/360f, NORNEREN_RushGameControl.inistace.m_Saturation/255f, NORNEREN_RushGameControl.inistace.m_Value/255f));
            m_rendererList[i].material.SetColor("_GlowColor", Color.HSVToRGB(NORNEREN_RushGameControl.inistace.m_Hue / 360f, NORNEREN_RushGameControl.inistace.m_Saturation / 255f, NORNEREN_RushGameControl.inistace.m_Value / 255f));
        }
    }
    private void LateUpdate()
    {
        UpdateColor();
    }
}
