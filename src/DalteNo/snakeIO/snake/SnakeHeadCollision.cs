/*
 * Decides what a snake's head does on contact. OnTriggerEnter reads the other collider's tag.
 * Touching another live snake's head front, head back or body part ends this snake through its own
 * destroyer module, passing the other snake along. Touching an eatable object consumes it, adds
 * its points, tweens its art into the head and plays score, vibration, pulse and particle
 * feedback. OnCollisionEnter and the editor test button both feed the same method. Everything is
 * reached through snakeHeadModule.snakeRefsCore, which must be set before the first contact.
 */
#pragma warning disable 0109
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.packs.ioPack.eat;
using Assets.com.DalteNo.snakeIO.managers;
using DG.Tweening;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeHeadCollision

    public class SnakeHeadCollision : MonoBehaviour
    {
        #region Fields

        public Transform frontHeadPoint;
        public Collider headFrontCollider;
        public SnakeHeadModule snakeHeadModule;

        [Header("Eating energy pulse vfx")]
        public bool eatingEnergyPulseEnabled = true;
        /// <summary>
        /// When true, only the local player's snake plays the eating pulse. When false, every snake
        /// does, as long as eatingEnergyPulseEnabled is true.
        /// </summary>
        public bool eatingEnergyPulseOnlyLocalPlayer = true;
        [Header("Energy VFX")]
        public float energyTweenDuration = 0.1f;
        public float energyTweenTargetScale = 0.25f;
        public bool energyScoreUpGUIEnabled = true;
        /// <summary>
        /// Passed as the viewport argument of the score-up label, together with deltaMovement and
        /// duration below.
        /// </summary>
        public Vector3 scoreUpViewportPosition = new Vector3(0.5f, 0.75f, 10f);
        public Vector3 deltaMovement = new Vector3(0f, 1f, 0f);
        public float duration = 0.5f;

        [Header("Energy particles")]
        public bool emitCollectEnergyParticles = true;
        public bool emitCollectEnergyParticlersOnlyLocalPlayer = true;
        public Color collectEnergyParticlesColor = Color.yellow;


        [Header("Test")]
        public Transform testPoint;
        public Transform testInversePointChild;
        public Transform[] testCollsionPointVisualizers;
        public Collider testCollider;
        public bool breakOnTriggerEnter;
        public bool breakOnLocalPlayerLoss;
        /// <summary>
        /// Sent as the score-up label's still duration, although it sits under the Test header.
        /// </summary>
        public float stillDuration;

        [Header("Depricated")]
        public bool breakOnCollisionStay;
        public bool logCollisionDetails;
        public bool logIsPointOver;
        public bool visualizeIsPointOver;

        #endregion

        #region Unity Callbacks

        private void OnTriggerEnter(Collider other)
        {
            string otherTag = other.tag;

            // A snake already marked destroyed neither dies again nor eats.
            if (snakeHeadModule.snakeRefsCore.SnakeDestroyerModule.isDestroyed == true)
            {
                return;
            }

            switch (otherTag)
            {
                case "HeadFrontCollider":


                    SnakeHeadFrontCollider snakeHeadFrontCollider = other.GetComponent<SnakeHeadFrontCollider>();

                    // The head sits next to its own head colliders and body parts.
                    // SnakeHeadModule.Initialize gives them the same snakeRefsCore, so touching
                    // them is ignored.
                    if (snakeHeadFrontCollider.snakeRefsCore == snakeHeadModule.snakeRefsCore)
                    {
                        return;
                    }


                    // A snake that is already destroyed cannot cause a death, so contacts with its
                    // leftover colliders do nothing.
                    if (snakeHeadFrontCollider.snakeRefsCore.SnakeDestroyerModule.isDestroyed == true)
                    {
                        return;
                    }

                    // The head that ran into the other snake is the one destroyed. The other snake
                    // is passed as the second argument, and createEnergy is true.
                    snakeHeadModule.snakeRefsCore.SnakeDestroyerModule.DestroySnakeAndRespawnPlayerActions(
                        createEnergy: true, snakeHeadFrontCollider.snakeRefsCore);

                    break;
                // Same checks and outcome as the head-front case, for the other snake's back
                // collider.
                case "HeadBackCollider":

                    SnakeHeadBackCollider snakeHeadBackCollider = other.GetComponent<SnakeHeadBackCollider>();

                    if (snakeHeadBackCollider.snakeRefsCore == snakeHeadModule.snakeRefsCore)
                    {
                        return;
                    }

                    if (snakeHeadBackCollider.snakeRefsCore.SnakeDestroyerModule.isDestroyed == true)
                    {
                        return;
                    }

                    snakeHeadModule.snakeRefsCore.SnakeDestroyerModule.DestroySnakeAndRespawnPlayerActions(
                        createEnergy: true, snakeHeadBackCollider.snakeRefsCore);

                    break;
                case "SnakeBodyPart":

                    SnakeBodyPart snakeBodyPart = other.GetComponent<SnakeBodyPart>();

                    if (snakeBodyPart.snakeRefsCore == snakeHeadModule.snakeRefsCore)
                    {
                        return;
                    }

                    if (snakeBodyPart.snakeRefsCore.SnakeDestroyerModule.isDestroyed == true)
                    {
                        return;
                    }

                    snakeHeadModule.snakeRefsCore.SnakeDestroyerModule.DestroySnakeAndRespawnPlayerActions(
                        createEnergy: true, snakeBodyPart.snakeRefsCore);

                    break;

                case "IOEatableObject":

                    IOEatableObject eatable = other.GetComponent<IOEatableObject>();

                    // Runs the eatable's own eat actions before its points are read and credited
                    // to this snake.
                    eatable.EatObjectActions();
                    long points = eatable.points;

                    snakeHeadModule.snakeRefsCore.ioPlayerData.AddPoints(points, true
                        );

                    // The move and the scale run side by side, and only the move disables the
                    // object when it finishes.
                    eatable.artTransform.DOMove(snakeHeadModule.energyTweenToPoint.position, energyTweenDuration).OnComplete(() =>
                    {
                        eatable.DisableObject();
                    });

                    eatable.artTransform.DOScale(new Vector3(energyTweenTargetScale, energyTweenTargetScale, energyTweenTargetScale), energyTweenDuration);


                    // Score label and vibration are for the local player's snake only.
                    if (snakeHeadModule.snakeRefsCore.playerType == PlayerType.LocalPlayer)
                    {
                        if (energyScoreUpGUIEnabled)
                        {
                            // Points of 5 give the label "+5", and the label argument is empty.
                            OneMethodGUIScoreUpCanvas.instance.ShowScoreUpViewPort(
                           viewPort: this.scoreUpViewportPosition,
                           _label: string.Empty,
                           _score: "+" + points.ToString(),
                           _deltaMovement: this.deltaMovement,
                           _movementDuration: this.duration,
                           _stillDuration: this.stillDuration,
                           moveDown: false
                           );
                        }

                        ManagersRefs.instance.vibrationManagerSnakeIO.CollectEnergyVibrate();

                    }

                    // The pulse plays only when enabled, and then for any snake, or, with the
                    // only-local flag set, just for the one IsLocalPlayer reports true for.
                    if (eatingEnergyPulseEnabled)
                    {
                        if (eatingEnergyPulseOnlyLocalPlayer)
                        {
                            if (snakeHeadModule.snakeRefsCore.IsLocalPlayer() == true)
                                snakeHeadModule.snakeRefsCore.snakeEatingVFX.PlayEatingVFX();
                        }
                        else
                        {
                            snakeHeadModule.snakeRefsCore.snakeEatingVFX.PlayEatingVFX();
                        }
                    }


                    if (emitCollectEnergyParticles)
                    {
                        // Particles are emitted unless the only-local flag is set and this is not
                        // the local player's snake.
                        if (emitCollectEnergyParticlersOnlyLocalPlayer == false
                            || snakeHeadModule.snakeRefsCore.playerType == PlayerType.LocalPlayer
                            )
                        {
                            ManagersRefs.instance.vFXParticlesManager.SnakeIO_CollectEnergy.Emit(snakeHeadModule.dustParticlesPoint.position,
                            collectEnergyParticlesColor);
                        }
                    }

                    // When set, pauses the editor after each eat; other contacts never reach here.
                    if (breakOnTriggerEnter)
                    {
                        Debug.Break();
                    }

                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Non-trigger contacts count only when the first contact point's own collider is the head
        /// front collider. The other collider then goes through the trigger rules.
        /// </summary>
        private void OnCollisionEnter(Collision collision)
        {
            if (collision.contacts[0].thisCollider != headFrontCollider)
            {
                return;
            }

            OnTriggerEnter(collision.collider);
        }

        #endregion

        #region Support methods


        [EditorButton]
        void TestOnTriggerEnter()
        {
            OnTriggerEnter(testCollider);
        }
        #endregion


    }

    #endregion
}
