using UnityEngine;
using UnityEngine.Serialization;
using UnityEngine.Audio;

namespace Assets.com.cyborgAssets.sfx.clairSystem
{
    /// <summary>
    /// SFX player: normal clips rotate through a pool of sources, while important clips follow a
    /// single priority slot.
    /// </summary>
    public class ClaireSFX : MonoBehaviour
    {
        /// <summary>
        /// Important SFX have priority over each other & can interrupt each other
        /// The previous important SFX will be stopped if the new one has higher priority.
        /// </summary>
        public const bool SINGLE_IMPORTANT_SFX_MODE = true;

        /// <summary>
        /// Stops all normal sfx if important is playing
        /// </summary>
        public const bool IMPORTANT_STOPS_NORMAL = false;


        public static ClaireSFX instance;


        #region variables to prevent important interruption

        /// <summary>
        /// Static: only one important sound is tracked across all instances.
        /// </summary>
        public static AudioSource previousAudioSource;
        public static int previousPriority = -1; //higher priority means more important
        public static bool previousIsImportant;

        #endregion

        public AudioMixerGroup defaultAudioMixerGroup;

        [FormerlySerializedAs("audioSources")]
        public AudioSource[] audioSourcesPool;

        /// <summary>
        /// Keeps counting up; the modulo picks the slot, so after very many calls int overflow can
        /// make the index negative.
        /// </summary>
        int audioSourcesCounter;

        [Header("tests")]
        public AudioClip testAudioClip;
        public AudioSource testAudioSource;

        /// <summary>
        /// With this off, instance stays unset and static callers cannot reach this object.
        /// </summary>
        public bool isSimpleSingleton = true;


        [Header("pooled audio sources")]
        [TextArea]
        public string note = "-create 10 audio soucres & attach them to audioSourcesPool";

        void Awake()
        {
            if (this.isSimpleSingleton)
                instance = this;
        }

        //inject the audio source information into a private audio source of our own then play it.
        //Animation Eventing Method
        public void PlayAudioClipFromAudioSource(AudioSource targetAudioSource)
        {
            if (this.audioSourcesPool.Length <= 0)
            {
                Debug.LogError("no audio sources in Claire sfx ");
                return;
            }

            // Round-robin: with 10 sources, the 11th call reuses slot 0 and cuts off whatever is
            // still playing there.
            AudioSource audioSourceMine = this.audioSourcesPool[this.audioSourcesCounter % this.audioSourcesPool.Length];
            this.audioSourcesCounter++;

            // Settings are copied so that the caller's source can be disabled or destroyed without
            // cutting the sound.
            audioSourceMine.clip = targetAudioSource.clip;
            audioSourceMine.volume = targetAudioSource.volume;
            audioSourceMine.outputAudioMixerGroup = targetAudioSource.outputAudioMixerGroup;
            audioSourceMine.pitch = targetAudioSource.pitch;
            audioSourceMine.spatialBlend = targetAudioSource.spatialBlend;

            TryPlayNormalSFXInParallel(audioSourceMine);
        }

        //inject the audio source information into a private audio source of our own then play it.
        //Animation Eventing Method
        public void PlayAudioClip(AudioClip audioClip, float volume, float pitch)
        {
            if (this.audioSourcesPool.Length <= 0)
            {
                Debug.LogError("no audio sources in Claire sfx ");
                return;
            }

            AudioSource audioSourceMine = this.audioSourcesPool[this.audioSourcesCounter % this.audioSourcesPool.Length];
            this.audioSourcesCounter++;

            audioSourceMine.clip = audioClip;
            audioSourceMine.volume = volume;
            audioSourceMine.outputAudioMixerGroup = this.defaultAudioMixerGroup;
            audioSourceMine.pitch = pitch;
            // Always 2D, with no position.
            audioSourceMine.spatialBlend = 0f;

            TryPlayNormalSFXInParallel(audioSourceMine);
        }

        /// <summary>
        /// Used for important SFX that interrupt lower priority SFX.
        /// </summary>
        public static bool TryPlayImportantSFX(AudioSource audioSource, int priority)
        {

            // An equal priority does not interrupt: the sound already playing wins.
            if (IsPreviousImportantAudioSourcePlaying() && previousPriority >= priority)
                return false;

            if (IsPreviousImportantAudioSourcePlaying() && priority > previousPriority)
                previousAudioSource.Stop();

            // Starts even if nothing important was playing, whatever its priority.
            audioSource.Play();
            previousAudioSource = audioSource;
            previousPriority = priority;
            previousIsImportant = true;

            return true;
        }

        /// <summary>
        /// Used for normal audio sources that can play in parallel
        /// </summary>
        public static void TryPlayNormalSFXInParallel(AudioSource audioSource)
        {
            // No priority check: normal SFX never stop or get stopped by important ones.
            audioSource.Play();
        }

        public static bool IsPreviousImportantAudioSourcePlaying()
        {
            // A destroyed source compares equal to null in Unity, so it counts as not playing.
            if (previousAudioSource == null)
                return false;

            if (!previousIsImportant)
                return false;

            return previousAudioSource.isPlaying;

        }


    }
}
