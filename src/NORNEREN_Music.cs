/*
 * Global audio player. Background music plays on this object's AudioSource, looping a random clip
 * from musicClip on each PlayMusic call. Effects play on the first child's AudioSource. Volumes
 * come from the PlayerPrefs keys NORNEREN_AppStart.YY and YX. StopMusic pauses, so ResumeMusic
 * continues from the same position.
 */
using System.Collections.Generic;
using UnityEngine;

public class NORNEREN_Music : MonoBehaviour
{
    public static NORNEREN_Music m_instance;
    public List<AudioClip> musicClip = new List<AudioClip>();
    public AudioSource m_this;
    public AudioSource m_export;
    public AudioClip exportClip;
    public AudioClip zs;
    private void Awake()
    {
        m_instance = this;
    }
    // Use this for initialization
    void Start()
    {
        m_this = transform.GetComponent<AudioSource>();
        // PlayerPrefs.GetFloat returns 0 for a missing key, so music starts muted until a volume
        // is saved.
        m_this.volume = PlayerPrefs.GetFloat(NORNEREN_AppStart.YY);
        m_export = transform.GetChild(0).GetComponent<AudioSource>();
        m_export.volume = PlayerPrefs.GetFloat(NORNEREN_AppStart.YX);
        m_this.loop = true;
    }
    public void PlayMusic()
    {
        m_this.clip = musicClip[Random.Range(0, musicClip.Count)];
        m_this.Play();
    }
    public void StopMusic()
    {
        m_this.Pause();
    }
    public void ResumeMusic()
    {
        m_this.UnPause();
    }
    public void PlayExport()
    {
        if (exportClip == null)
        {
            // If no clip is assigned, it is loaded from Resources on first use and kept for later
            // calls.
            exportClip = Resources.Load<AudioClip>("NORNEREN/Music/explode");
        }
        m_export.PlayOneShot(exportClip);
    }
    public void PlayZS()
    {
        m_export.PlayOneShot(zs);
    }
}
