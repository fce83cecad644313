// Stand-in for the Unity engine (4.x API): audio. No sound is made; a source keeps its play state on
// the simulated clock (isPlaying is true for the clip's length, or for ever when looping).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum AudioRolloffMode
    {
        Logarithmic = 0,
        Linear = 1,
        Custom = 2
    }

    public sealed partial class AudioClip : Object
    {
        private float m_Length = 1f;

        public AudioClip()
        {
        }

        /// <summary>Length in seconds; a clip with no data lasts one second unless a view sets it.</summary>
        public float length
        {
            get { return m_Length; }
            set { m_Length = value; }
        }
    }

    public sealed partial class AudioListener : Behaviour
    {
        private static bool s_Paused;
        private static float s_PausedAt;
        private static float s_PausedTotal;

        public static float volume = 1f;

        /// <summary>While paused, no source's play time advances (except those that ignore the pause).</summary>
        public static bool pause
        {
            get { return s_Paused; }
            set
            {
                if (value == s_Paused) return;
                float now = Time.realtimeSinceStartup;
                if (value) s_PausedAt = now;
                else s_PausedTotal += now - s_PausedAt;
                s_Paused = value;
            }
        }

        /// <summary>The audio clock: unscaled time less the time spent with the listener paused.</summary>
        internal static float Clock(bool ignorePause)
        {
            float now = Time.realtimeSinceStartup;
            if (ignorePause) return now;
            return (s_Paused ? s_PausedAt : now) - s_PausedTotal;
        }
    }

    public sealed partial class AudioSource : Behaviour
    {
        private bool m_Playing;
        private bool m_Paused;
        private float m_StartClock;
        private float m_PausedPosition;
        private float m_OneShotEnd = float.NegativeInfinity;
        private bool m_Awoken;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public int priority = 128;
        public float spread;
        public float panLevel = 1f;
        public float pan;
        public float dopplerLevel = 1f;
        public float minDistance = 1f;
        public float maxDistance = 500f;
        public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;
        public bool ignoreListenerVolume;
        public bool ignoreListenerPause;
        public bool bypassEffects;

        private float Clock
        {
            get { return AudioListener.Clock(ignoreListenerPause); }
        }

        private float ClipLength
        {
            get { return clip == null ? 0f : clip.length; }
        }

        /// <summary>Playback position in seconds within the clip.</summary>
        public float time
        {
            get
            {
                if (m_Paused) return m_PausedPosition;
                if (!m_Playing) return 0f;
                float pos = (Clock - m_StartClock) * Math.Abs(pitch);
                float len = ClipLength;
                if (loop && len > 0f) return pos % len;
                return Math.Min(pos, len);
            }
            set
            {
                float len = ClipLength;
                float pos = Mathf.Clamp(value, 0f, len);
                if (m_Paused) m_PausedPosition = pos;
                else if (m_Playing) m_StartClock = Clock - (pitch != 0f ? pos / Math.Abs(pitch) : 0f);
            }
        }

        public bool isPlaying
        {
            get
            {
                if (m_Paused) return false;
                if (m_OneShotEnd > Clock) return true;
                if (!m_Playing) return false;
                if (clip == null) { m_Playing = false; return false; }
                if (loop) return true;
                float pos = (Clock - m_StartClock) * Math.Abs(pitch);
                if (pos < clip.length) return true;
                m_Playing = false;
                return false;
            }
        }

        /// <summary>For the start's printed trees: the clip while it plays, and the volume heard (with the
        /// listener's) when below full.</summary>
        public override string DescribeForHost()
        {
            float heard = volume * AudioListener.volume;
            if (!isPlaying) return null;
            return "playing " + (clip != null ? clip.name : "one shot") + (heard < 1f ? " volume " + heard.ToString("0.##", System.Globalization.CultureInfo.InvariantCulture) : "");
        }

        /// <summary>A copy is not playing and has not yet come alive.</summary>
        internal override void EngineCloned(Component source, IDictionary<object, object> map)
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = float.NegativeInfinity;
            m_Awoken = false;
        }

        /// <summary>Play On Awake when it first comes alive; a source that goes dead stops.</summary>
        internal override void EngineLive(bool live)
        {
            if (!live)
            {
                Stop();
                return;
            }
            if (!m_Awoken)
            {
                m_Awoken = true;
                if (playOnAwake && clip != null) Play();
            }
        }

        public void Play()
        {
            if (m_Paused)
            {
                m_Paused = false;
                m_Playing = true;
                m_StartClock = Clock - (pitch != 0f ? m_PausedPosition / Math.Abs(pitch) : 0f);
                return;
            }
            m_Playing = clip != null;
            m_StartClock = Clock;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null) return;
            float end = Clock + (pitch != 0f ? clip.length / Math.Abs(pitch) : 0f);
            if (end > m_OneShotEnd) m_OneShotEnd = end;
        }

        public void Pause()
        {
            if (!isPlaying) return;
            m_PausedPosition = time;
            m_Paused = true;
        }

        public void Stop()
        {
            m_Playing = false;
            m_Paused = false;
            m_OneShotEnd = float.NegativeInfinity;
        }

    }
}
