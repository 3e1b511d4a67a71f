// Stand-in for UnityEngine.UI.Graphic and MaskableGraphic: a UI element with a color and a material (nothing is drawn).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        private Color graphicColor = Color.white;
        private Material graphicMaterial;

        public virtual Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }

        /// <summary>The material set on this graphic, or its own default one made on first use.</summary>
        public virtual Material material
        {
            get
            {
                if (graphicMaterial == null)
                {
                    graphicMaterial = new Material(Shader.Find("UI/Default"));
                }
                return graphicMaterial;
            }
            set { graphicMaterial = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }
}
