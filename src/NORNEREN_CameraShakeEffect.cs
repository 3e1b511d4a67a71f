using DG.Tweening;
using UnityEngine;

public class NORNEREN_CameraShakeEffect : MonoBehaviour {
    private Tweener shakeTween;
    public void shake()
    {
        // A shake still running is completed first, which puts the camera back where it started.
        shakeTween.Complete();
        // 0.4 s shake, strength 0.3, vibrato 10, randomness 90, fading out.
        shakeTween=transform.DOShakePosition(0.4f, 0.3f, 10,90, false,true);
    }
}
