/*
 * Plays one background track and short sound effects through AudioSource components added to this
 * object, and keeps the two volume levels in PlayerPrefs. Initialize must run first: it builds the
 * id-to-path table, the music source, the two source lists and the clip cache, and it reads any
 * saved volumes. Clips are loaded through Resources on first request and cached by id. Each sound
 * effect moves a source from the unused list to the used list. A coroutine moves it back when
 * playback stops, or destroys it if the unused list already holds poolCount sources.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using NORNEREN.Main;

/// <summary>
///   <para>背景音乐、音效管理</para>
/// </summary>
public class NORNEREN_AudioManager: NORNEREN_MonoSingleton<NORNEREN_AudioManager>, NORNEREN_IInitialize
{

    #region Data
    private static NORNEREN_AudioManager _instance;
    /// <summary>
    /// 音频id-音频文件返回的真实路径
    /// </summary>
    private Dictionary<int, string> audioPathDict;
    private AudioSource musicAudioSource;
    /// <summary>
    /// Idle sources ready for the next sound effect; UnusedToUsed always takes the one at index 0.
    /// </summary>
    private List<AudioSource> unusedSoundAudioSourceList;
    private List<AudioSource> usedSoundAudioSourceList;
    /// <summary>
    /// Filled by GetAudioClip; if Resources.Load fails, null is stored under the id and returned on
    /// later calls without another load.
    /// </summary>
    private Dictionary<int, AudioClip> audioClipDict;


    private float musicVolume = 1f;
    private float soundVolume = 1f;
    /// <summary>
    /// PlayerPrefs keys written by ChangeMusicVolume and ChangeSoundVolume and read back by
    /// Initialize.
    /// </summary>
    private string musicVolumePrefs = "MusicVolume";
    private string soundVolumePrefs = "SoundVolume";

    /// <summary>
    /// 音效池
    /// </summary>
    private int poolCount = 3;
    #endregion

    

   public  void Initialize()
    {
        audioPathDict = new Dictionary<int, string>()
        {
            {1,"NORNEREN/Music/EnV - PneumaticTokyo" },
        };
        musicAudioSource = gameObject.AddComponent<AudioSource>();
        unusedSoundAudioSourceList = new List<AudioSource>();
        usedSoundAudioSourceList = new List<AudioSource>();
        audioClipDict = new Dictionary<int, AudioClip>();

        // Saved values replace the default of 1 only when the key exists, so a first run keeps
        // full volume.
        if (PlayerPrefs.HasKey(musicVolumePrefs))
        {
            musicVolume = PlayerPrefs.GetFloat(musicVolumePrefs);
        }

        if (PlayerPrefs.HasKey(soundVolumePrefs))
        {
            soundVolume = PlayerPrefs.GetFloat(soundVolumePrefs);
        }
    }

   public void Init()
   {
        // Assigns and loads clip 1 on the music source, then stops it at once, so ResumeMusic or
        // ContinuePlay can later start that track.
        PlayMusic(1);
        musicAudioSource.Stop();
   }

    public void  ResumeMusic()
    {
        musicAudioSource.Play();
    }

    public void PauseMusic()
    {
        musicAudioSource.Pause();
    }


    public void UnInitialize()
   {
       
   }

    #region 背景音
    /// <summary>
    ///   <para>根据传入的音频Id播放背景音乐</para>
    /// </summary>
    /// <param name="id">传入的音乐Id</param>
    /// <param name="loop">是否循环</param>
    public void PlayMusic(int id, bool loop = true)
    {
        // There is a single music source, so assigning a new clip here ends whatever track was
        // playing.
        musicAudioSource.clip = GetAudioClip(id);
        musicAudioSource.clip.LoadAudioData();

        //设置音频是否循环
        musicAudioSource.loop = loop;

        //控制音量
        musicAudioSource.volume = musicVolume;

        musicAudioSource.Play();
    }

    public void ContinuePlay()
    {
        musicAudioSource.Play();
    }
    #endregion

    #region 音效
    /// <summary>
    /// 播放音效方法【音效不重叠播放】
    /// </summary>
    /// <param name="id">音效id</param>
    /// <param name="action">回调</param>
    public void PlaySound(int id, Action action = null)
    {
        //没有未使用的音效对象
        if (unusedSoundAudioSourceList.Count == 0)
        {
            // With no idle source, AddAudioSource creates one and puts it on the unused list, and
            // UnusedToUsed then moves that same source to the used list.
            AddAudioSource();
            AudioSource getAu = UnusedToUsed();
            getAu.clip = GetAudioClip(id);
            getAu.clip.LoadAudioData();
            //会影响循环音效实例化问题，如果将这个功能封装会比较好
            getAu.volume = soundVolume;
            // Only sources created in this branch get soundVolume and loop off here; reused
            // sources keep the values they already carry, and ChangeSoundVolume keeps their volume
            // current.
            getAu.loop = false;
            getAu.Play();
            // The coroutine returns the source to the pool and then runs the callback once
            // playback stops.
            StartCoroutine(WaitPlayEnd(getAu, action));
        }

        else
        {
            AudioSource getAu = UnusedToUsed();
            getAu.clip = GetAudioClip(id);
            getAu.clip.LoadAudioData();

            getAu.Play();
            StartCoroutine(WaitPlayEnd(getAu, action));
        }
    }

    public void Play3dSound(int id, Vector3 position)
    {
        AudioClip sound = GetAudioClip(id);

        // PlayClipAtPoint plays through its own temporary source at the position, so this path
        // uses neither the pool nor soundVolume.
        AudioSource.PlayClipAtPoint(sound, position);
    }

    /// <summary>
    /// 等待audio播放完成
    /// </summary>
    /// <param name="audioSource">播放的对象</param>
    /// <param name="action">回调</param>
    /// <returns></returns>
    IEnumerator WaitPlayEnd(AudioSource audioSource, Action action)
    {
        // Checked once per frame; a source that stops or pauses for any reason counts as finished.
        yield return new WaitUntil(() => !audioSource.isPlaying);

        //6.3检查播放完成之后的管理
        UsedToUnused(audioSource);

        // The callback runs after the source is back in the pool, so a sound started from it can
        // reuse that same source.
        if (action != null)
        {
            action();
        }
    }
    #endregion


    #region 音频管理模块
    /// <summary>
    /// 根据Id获取相应音频
    /// </summary>
    /// <param name="id">音效id</param>
    /// <returns></returns>
    AudioClip GetAudioClip(int id)
    {
        // On a cache miss the clip is loaded from its registered path and cached; later calls for
        // the id skip Resources entirely.
        if (!audioClipDict.ContainsKey(id))
        {
            //先寻找音频路径
            if (!audioPathDict.ContainsKey(id))
            {
                return null;
            }
            AudioClip loadClip = Resources.Load(audioPathDict[id]) as AudioClip;
            audioClipDict.Add(id, loadClip);
        }
        return audioClipDict[id];
    }


    /// <summary>
    /// 创建音效对象 【其实相当于增加音效池中音效对象的数量】
    /// </summary>
    /// <returns></returns>
    AudioSource AddAudioSource()
    {
        // If an idle source exists, it is moved to the used list and returned; otherwise a new
        // source is added to the unused list and returned without being moved.
        if (unusedSoundAudioSourceList.Count != 0)
        {
            return UnusedToUsed();
        }
        else//创建音效对象
        {
            AudioSource au = gameObject.AddComponent<AudioSource>();
            unusedSoundAudioSourceList.Add(au);
            return au;
        }
    }

    /// <summary>
    /// 将未使用的音效对象移动到已使用列表
    /// </summary>
    /// <returns>未使用的音效对象</returns>
    AudioSource UnusedToUsed()
    {
        AudioSource ret = unusedSoundAudioSourceList[0];

        unusedSoundAudioSourceList.RemoveAt(0);


        usedSoundAudioSourceList.Add(ret);
        return ret;
    }

    /// <summary>
    /// 使用完回调，将使用过的音效对象回收到未使用列表
    /// </summary>
    void UsedToUnused(AudioSource audioSource)
    {
        if (usedSoundAudioSourceList.Contains(audioSource))
        {
            usedSoundAudioSourceList.Remove(audioSource);
        }
        // When three (poolCount) sources are already idle, the returning source's component is
        // destroyed instead. For example, with 3 idle and a 4th finishing, the 4th is removed, so
        // the idle count never exceeds 3.
        if (unusedSoundAudioSourceList.Count == poolCount)
        {
            Destroy(audioSource);
        }
        else if (audioSource != null && !unusedSoundAudioSourceList.Contains(audioSource))
        {
            unusedSoundAudioSourceList.Add(audioSource);
        }
    }
    #endregion

    #region 设置模块
    /// <summary>
    /// 改变背景音音量
    /// </summary>
    /// <param name="volume"></param>
    public void ChangeMusicVolume(float volume)
    {
        musicVolume = volume;
        musicAudioSource.volume = volume;
        PlayerPrefs.SetFloat(musicVolumePrefs, volume);
    }

    /// <summary>
    /// 改变音效音量
    /// </summary>
    /// <param name="volume"></param>
    public void ChangeSoundVolume(float volume)
    {
        soundVolume = volume;
        // Applies the level to every pooled source, idle or playing, so sounds already playing
        // change at once.
        for (int i = 0; i < unusedSoundAudioSourceList.Count; i++)
        {
            unusedSoundAudioSourceList[i].volume = volume;
        }
        for (int i = 0; i < usedSoundAudioSourceList.Count; i++)
        {
            usedSoundAudioSourceList[i].volume = volume;
        }
        PlayerPrefs.SetFloat(soundVolumePrefs, volume);
    }


    #endregion
}
