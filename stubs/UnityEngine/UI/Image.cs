// Stand-in for UnityEngine.UI.Image: holds its sprite, override sprite and fill amount.
namespace UnityEngine.UI
{
    public class Image : MaskableGraphic
    {
        private Sprite baseSprite;
        private Sprite replacementSprite;
        private float fill = 1f;

        public Sprite sprite
        {
            get { return baseSprite; }
            set { baseSprite = value; }
        }

        /// <summary>Shown instead of sprite while set; reading it gives sprite when none is set.</summary>
        public Sprite overrideSprite
        {
            get { return replacementSprite != null ? replacementSprite : baseSprite; }
            set { replacementSprite = value; }
        }

        /// <summary>Share of the image shown, kept within 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp01(value); }
        }

        /// <summary>Sizes the rect to the pixel size of the shown sprite.</summary>
        public virtual void SetNativeSize()
        {
            Sprite shown = overrideSprite;
            RectTransform rect = rectTransform;
            if (shown == null || rect == null)
            {
                return;
            }
            rect.sizeDelta = new Vector2(shown.rect.width, shown.rect.height);
        }
    }
}
