/*
 * Single-use score pickup. When a collider tagged targetTag enters, it adds pointsToAdd times the
 * manager's pointsLevelMultiplier to the score, plays particles and a pooled copy of its sound,
 * optionally shows a score-up label, and then hides itself. A ResetLevelState event clears the
 * collected flag and shows the pickup again. It needs the OLScoreManager, VFX, sound and score-up
 * singletons to exist.
 */
using UnityEngine;
using Assets.com.cyborgAssets.vfx;
using Assets.com.cyborgAssets.sfx.clairSystem;
using Assets.com.cyborgAssets.events;
using Assets.com.cyborgAssets.gui.oneMethod;

namespace Assets.com.cyborgAssets.score.olScore.coins
{
    public class OLScoreCoin : MonoBehaviour
    {

        [TextArea]
        public string note = "Auto resets with GameEventsCyborg.ResetLevelState";




        public string targetTag = "Player";
        public int pointsToAdd = 1;
        public AudioSource sfxAudioSource;
        private bool isCollected;


        [Header("score up vfx")]
        public bool showScoreUp = true;
        public Vector3 offsetFromCamera;

        void Awake()
        {
            GameEventsCyborg.ResetLevelState += OnResetLevelState;
        }

        void OnDestroy()
        {

            GameEventsCyborg.ResetLevelState -= OnResetLevelState;
        }

        void OnResetLevelState()
        {
            this.isCollected = false;
            this.gameObject.SetActive(true);
        }

        void OnTriggerEnter2D(Collider2D other)
        {



            // Blocks repeat triggers until the next level reset, including any that arrive before
            // the deactivation takes effect.
            if (this.isCollected)
                return;

            if (other.tag == this.targetTag)
            {
                this.isCollected = true;

                int scoreGlobalMultiplier = OLScoreManager.instance.pointsLevelMultiplier;
                // The product is computed in int and then widened to long. Example: 1 point at a
                // multiplier of 3 adds 3 and shows X3.
                long tempPointsToAdd = this.pointsToAdd * scoreGlobalMultiplier;
                OLScoreManager.instance.AddPoints(tempPointsToAdd);
                PlayVFXAndSFX();

                if (this.showScoreUp)
                {
                    // The label position is relative to the main camera, not to the coin.
                    Vector3 uiTargetPosition =
                        Camera.main.transform.position + this.offsetFromCamera;
                    OneMethodGUIScoreUpCanvas.instance.ShowScoreUpCrashCar(uiTargetPosition, "", "X" + tempPointsToAdd, false);


                }



                // Subscribed from Awake to OnDestroy, so the hidden pickup still gets the reset.
                this.gameObject.SetActive(false);
            }

        }


        [EditorButton]
        void PlayVFXAndSFX()
        {
            VFXParticlesManager.instance.EmitStarCollectionParticlesFromPool(this.transform.position);
            ClaireSFX.instance.PlayAudioClipFromAudioSource(this.sfxAudioSource);
        }
    }

}
