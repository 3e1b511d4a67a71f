/*
 * Plays music and sound effects through one AudioSource per source kind, each added to this object
 * the first time that kind is used. Playing on a kind replaces whatever clip its source held, so a
 * new effect cuts off the last one of the same kind, while the volume setters and StopAllSfx act
 * on the sources directly.
 */
using System.Collections.Generic;
using BlackHole.Global;
using UnityEngine;

namespace BlackHole.Managers
{
    /// <summary>
    /// One audio source a kind: the music on BgMusic, the effects on the others. Clips are loaded by name
    /// from "hddzz/Audios/".
    /// </summary>
    public class SoundManager : MonoSingleton<SoundManager>
    {
        public enum HDDZZ_AudioSourceType
        {
            BgMusic,
            SFX_Player,
            SFX_Effects_1,
        }

        public enum Clips
        {
            MusicMenu,
            MusicSingleMode,
            Sfx3sCountDown,
            SfxConsume,
        }

        private readonly Dictionary<HDDZZ_AudioSourceType, AudioSource> sources = new Dictionary<HDDZZ_AudioSourceType, AudioSource>();

        private AudioSource Source(HDDZZ_AudioSourceType type)
        {
            if (!sources.TryGetValue(type, out AudioSource source))
            {
                source = gameObject.AddComponent<AudioSource>();
                // A new source starts at the saved setting, "Setting_Music" for BgMusic and
                // "Setting_Sfx" for the others, or at full volume when none is saved.
                source.volume = PlayerPrefs.GetFloat(type == HDDZZ_AudioSourceType.BgMusic ? "Setting_Music" : "Setting_Sfx", 1f);
                sources[type] = source;
            }
            return source;
        }

        public void PlaySfx(HDDZZ_AudioSourceType type, string clipName, bool loop)
        {
            AudioSource source = Source(type);
            source.clip = Resources.Load<AudioClip>(AppConst.audiosLoadPath + clipName);
            source.loop = loop;
            source.Play();
        }

        public void PlaySfx(HDDZZ_AudioSourceType type, string clipName, int clipIndex, float pitch)
        {
            // The pitch stays on that source for every later clip played on it.
            Source(type).pitch = pitch;
            PlaySfx(type, clipName, false);
        }

        public void PlayButton()
        {
            PlaySfx(HDDZZ_AudioSourceType.SFX_Effects_1, "SfxButton", false);
        }

        public void AdjustMusicVolume(float volume)
        {
            Source(HDDZZ_AudioSourceType.BgMusic).volume = volume;
        }

        public void AdjustSfxVolume(float volume)
        {
            Source(HDDZZ_AudioSourceType.SFX_Player).volume = volume;
            Source(HDDZZ_AudioSourceType.SFX_Effects_1).volume = volume;
        }

        /// <summary>
        /// Only the two effect sources stop; BgMusic keeps playing.
        /// </summary>
        public void StopAllSfx()
        {
            Source(HDDZZ_AudioSourceType.SFX_Player).Stop();
            Source(HDDZZ_AudioSourceType.SFX_Effects_1).Stop();
        }
    }
}
