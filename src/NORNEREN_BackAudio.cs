/*
 * Plays the Jump background music and cross-fades between two tracks. Start registers this
 * component with NORNEREN_JumpController so other code can call ChangeBackMusic and SetMute.
 */
using DG.Tweening;
using UnityEngine;

/// <summary>
/// 背景音乐控制
/// </summary>
public class NORNEREN_BackAudio : MonoBehaviour
{
    public AudioClip[] backClips;   //背景音乐
    private AudioSource myAudioSource;      //背景audiosource
    private float audioTime = 1f;   //音效切换间隔

    private void Start()
    {
        NORNEREN_CSharpSingleton<NORNEREN_JumpController>.GetInstance.myBackAudio = this;
        myAudioSource = GetComponent<AudioSource>();
        // Replaces whatever the inspector set with the two Resources clips, so the only valid
        // indexes are 0 and 1.
        backClips = new AudioClip[2];
        backClips[0] = Resources.Load<AudioClip>("NORNEREN/Music/BGM1");
        backClips[1] = Resources.Load<AudioClip>("NORNEREN/Music/BGM2");
        myAudioSource.clip = backClips[0];
        myAudioSource.Play();
    }

    private void Update()
    {
    }
    public void ChangeBackMusic(int _index)
    {
        Sequence mySequence = DOTween.Sequence();
        // Volume dips to 0.1 over 1 s, then rises to 1 over 2 s; the callback at 1 s swaps the
        // clip at the quietest point.
        mySequence
            .Append(DOTween.To(() => myAudioSource.volume, v => myAudioSource.volume = v, 0.1f, audioTime))
            .Append(DOTween.To(() => myAudioSource.volume, v => myAudioSource.volume = v, 1f, audioTime * 2))
            .InsertCallback(audioTime,()=>
            {
                myAudioSource.clip = backClips[_index];
                myAudioSource.Play();
            });
    }

    public void SetMute(bool _mute)
    {
        myAudioSource.mute = _mute;
    }
}
