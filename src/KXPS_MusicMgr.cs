using UnityEngine;

/// <summary>
/// The cannon game's background music and sound effects, each on its own source at its own volume.
/// </summary>
public class KXPS_MusicMgr : MonoSingleton<KXPS_MusicMgr>
{
    private AudioSource bgSource;
    private AudioSource effectSource;

    void Awake()
    {
        bgSource = gameObject.AddComponent<AudioSource>();
        effectSource = gameObject.AddComponent<AudioSource>();
    }

    public double BgVolume
    {
        set { bgSource.volume = (float)value; }
    }

    public double EffectVolmue
    {
        set { effectSource.volume = (float)value; }
    }

    public void PlayBg(KXPS_MusicType.BgMusic clip, bool loop)
    {
        bgSource.clip = Resources.Load<AudioClip>("KXPS/Music/" + clip);
        bgSource.loop = loop;
        bgSource.Play();
    }

    public void StopBgMusic()
    {
        bgSource.Pause();
    }

    public void StartBgMusic()
    {
        bgSource.UnPause();
    }
}
