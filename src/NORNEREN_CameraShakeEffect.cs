using DG.Tweening;
using UnityEngine;

public class NORNEREN_CameraShakeEffect : MonoBehaviour {
    public void shake()
    {
        // 0.4 s shake, strength 0.3, vibrato 10, randomness 90, fading out.
        Tweener t=transform.DOShakePosition(0.4f, 0.3f, 10,90, false,true);
    }
}
