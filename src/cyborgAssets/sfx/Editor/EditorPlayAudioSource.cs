/*
 * Plays an AudioSource from an editor button. When autoGetAudioSource is set, it first re-fetches
 * the source from the same GameObject, which replaces any source assigned in the inspector.
 */
using UnityEngine;

namespace Assets.com.cyborgAssets.sfx.Editor
{
    public class EditorPlayAudioSource : MonoBehaviour
    {

        public bool autoGetAudioSource = true;
        public AudioSource audioSourceMine;

        [EditorButton]
        void EditorPlayAudioSourceMethod()
        {
            if (this.autoGetAudioSource)
            {
                this.audioSourceMine = this.GetComponent<AudioSource>();
            }
            this.audioSourceMine.Play();
        }
    }
}
