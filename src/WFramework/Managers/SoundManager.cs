/*
 * Plays named clips on one AudioSource per channel, added to the singleton's object on first use
 * and reused after that. A new channel takes its volume from the saved Data: musicVolume for the
 * music channel and sfxVolume for every other channel. The Adjust methods change the live sources
 * and write the new value back through DataManager.SaveByJson only when it differs, so repeating
 * the same value does not rewrite the file.
 */
using System.Collections.Generic;
using UnityEngine;

namespace WFramework.Managers
{
    /// <summary>
    /// The brick, block and stacking games' sounds: one AudioSource per channel, clips by name from Resources. The
    /// volumes start from the save data, and a change is kept there.
    /// </summary>
    public class SoundManager : WSingleton<SoundManager>
    {
        public enum AudioSourceType { UI, BgMusic, brick, block, StackingUp_Scrape, StackingUp_Slice, StackingUp_Freeze }
        public enum BrickMusic { btnMusic, rotate, bgMusic, passMusic, dragMusic, dropMusic }
        public enum Clips_StackingUp { PerfectFreeze, BrickScrape, BrickSlice, BeginGame }

        private const string ClipFolder = "SWJM/Audio/";
        private readonly Dictionary<AudioSourceType, AudioSource> sources = new Dictionary<AudioSourceType, AudioSource>();

        private AudioSource Source(AudioSourceType type)
        {
            AudioSource source;
            // A source that was destroyed compares equal to null, so it is replaced rather than
            // reused.
            if (!sources.TryGetValue(type, out source) || source == null)
            {
                source = gameObject.AddComponent<AudioSource>();
                Data data = WSingleton<DataManager>.Instance.GameData;
                source.volume = (float)(type == AudioSourceType.BgMusic ? data.musicVolume : data.sfxVolume);
                sources[type] = source;
            }
            return source;
        }

        public void PlaySfx(AudioSourceType type, string clipName)
        {
            PlaySfx(type, clipName, false);
        }

        public void PlaySfx(AudioSourceType type, string clipName, bool loop)
        {
            AudioSource source = Source(type);
            source.clip = Resources.Load<AudioClip>(ClipFolder + clipName);
            source.loop = loop;
            // Pitch goes back to 1 because the list overload may have left this channel's pitch
            // raised.
            source.pitch = 1f;
            source.Play();
        }

        /// <summary>One clip of a list (a folder of clips), at a pitch raised by factor.</summary>
        public void PlaySfx(AudioSourceType type, string listName, int clipIndex, float factor)
        {
            AudioSource source = Source(type);
            // clipIndex must be below GetClipListLength for the same list, or the array index
            // throws.
            source.clip = Resources.LoadAll<AudioClip>(ClipFolder + listName)[clipIndex];
            source.loop = false;
            source.pitch = factor;
            source.Play();
        }

        public int GetClipListLength(string listName)
        {
            return Resources.LoadAll<AudioClip>(ClipFolder + listName).Length;
        }

        public void AdjustMusicVolume(float volume)
        {
            Data data = WSingleton<DataManager>.Instance.GameData;
            // Source makes the music channel if it is missing before the volume is set, so the
            // next track plays at this volume too.
            Source(AudioSourceType.BgMusic).volume = volume;
            if (data.musicVolume != volume)
            {
                data.musicVolume = volume;
                DataManager.SaveByJson();
            }
        }

        public void AdjustSfxVolume(float volume)
        {
            Data data = WSingleton<DataManager>.Instance.GameData;
            foreach (KeyValuePair<AudioSourceType, AudioSource> pair in sources)
            {
                // Only channels already made are changed; a channel made later reads sfxVolume,
                // which is updated below.
                if (pair.Key != AudioSourceType.BgMusic && pair.Value != null) pair.Value.volume = volume;
            }
            if (data.sfxVolume != volume)
            {
                data.sfxVolume = volume;
                DataManager.SaveByJson();
            }
        }
    }
}
