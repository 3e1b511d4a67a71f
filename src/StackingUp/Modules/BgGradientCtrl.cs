/*
 * Fades the background Image material's _FrontTopColor and _FrontBottomColor to new colours; each
 * ChangeColor cancels any running fade and starts from the colours the material has now, and
 * isUpdating tells whether a fade is in progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Tweening
{
    /// <summary>The stacking game's two-colour background: it fades its top and bottom colours to new ones.</summary>
    public class BgGradientCtrl : MonoBehaviour
    {
        private bool isUpdating;

        public void ChangeColor(Color top, Color bottom)
        {
            ChangeColor(top, bottom, 1f);
        }

        public void ChangeColor(Color top, Color bottom, float seconds)
        {
            StopAllCoroutines();
            StartCoroutine(Fade(top, bottom, seconds));
        }

        public bool GetGradientUpdateStatus()
        {
            return isUpdating;
        }

        private IEnumerator Fade(Color top, Color bottom, float seconds)
        {
            Material material = GetComponent<Image>().material;
            Color fromTop = material.GetColor("_FrontTopColor"), fromBottom = material.GetColor("_FrontBottomColor");
            isUpdating = true;
            // Progress is t / seconds; the loop ends before reaching 1, so the final colours are
            // set after it, and a duration of 0 sets them at once.
            for (float t = 0f; t < seconds; t += Time.deltaTime)
            {
                material.SetColor("_FrontTopColor", Color.Lerp(fromTop, top, t / seconds));
                material.SetColor("_FrontBottomColor", Color.Lerp(fromBottom, bottom, t / seconds));
                yield return null;
            }
            material.SetColor("_FrontTopColor", top);
            material.SetColor("_FrontBottomColor", bottom);
            isUpdating = false;
        }
    }
}
