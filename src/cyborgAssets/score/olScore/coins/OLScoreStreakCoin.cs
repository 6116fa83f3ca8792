/*
 * Streak pickup that works like the plain coin, except that it first calls AddStreak on the streak
 * manager and multiplies its points by the returned streak, so quick successive pickups are worth
 * more. It hides itself when collected and reappears on ResetLevelState. Its sound plays only when
 * an audio source is assigned.
 */
using UnityEngine;
using Assets.com.cyborgAssets.vfx;
using Assets.com.cyborgAssets.sfx.clairSystem;
using Assets.com.cyborgAssets.events;
using Assets.com.cyborgAssets.gui.oneMethod;

namespace Assets.com.cyborgAssets.score.olScore.coins
{
    public class OLScoreStreakCoin : MonoBehaviour
    {

        [TextArea]
        public string note = "Auto resets with GameEventsCyborg.ResetLevelState";



        public string targetTag = "Player";
        public int pointsToAdd = 3;
        public AudioSource optionalAudioSource;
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



            // Also keeps a repeat trigger from adding a second streak step.
            if (this.isCollected)
                return;

            if (other.tag == this.targetTag)
            {
                this.isCollected = true;

                int scoreGlobalMultiplier = OLScoreManager.instance.pointsLevelMultiplier;
                // AddStreak increments before it returns and restarts the streak countdown, so the
                // first pickup after a streak of 1 already uses 2.
                int scoreStreakMultiplier = OLScoreStreakManager.instance.AddStreak();
                // Example: 3 points at level multiplier 1 with streaks 2 and then 3 give 6 and 9
                // points, labelled X6 and X9. The product is computed in int before widening to
                // long.
                long tempPointsToAdd = this.pointsToAdd * scoreGlobalMultiplier * scoreStreakMultiplier;
                OLScoreManager.instance.AddPoints(tempPointsToAdd);
                PlayVFXAndSFX();

                if (this.showScoreUp)
                {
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
            if (this.optionalAudioSource != null)
                ClaireSFX.instance.PlayAudioClipFromAudioSource(this.optionalAudioSource);
        }
    }
}
