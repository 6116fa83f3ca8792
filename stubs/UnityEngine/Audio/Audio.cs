// Stand-in for the Unity engine (UnityEngine.AudioSource, AudioClip, UnityEngine.Audio.AudioMixerGroup): nothing
// is heard; a clip plays for its length of game time.
using System;

namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public float spatialBlend;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        [NonSerialized] float playingUntil = -1f;

        /// <summary>
        /// Pitch is ignored here, unlike Unity, where a higher pitch plays the clip faster and so
        /// ends it sooner.
        /// </summary>
        public bool isPlaying { get { return isActiveAndEnabled && Time.unscaledTime < playingUntil; } }

        public void Play()
        {
            if (clip != null && isActiveAndEnabled) playingUntil = Time.unscaledTime + clip.length;
        }

        public void Stop() { playingUntil = -1f; }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixerGroup : Object
    {
    }
}
