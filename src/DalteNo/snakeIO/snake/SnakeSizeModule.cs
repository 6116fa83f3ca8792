/*
 * Grows a snake from earned points and shrinks it back on death. IncreaseSizAndLengthUsingPoints
 * feeds the same points into three separate counters. Length adds pooled body parts once the
 * fractional LengthFake crosses a whole number, while speed and scale step only after their
 * counters pass a threshold, and then the counters reset. Scale steps also widen spacing fields on
 * snakeModule and, for the local player, pull the camera back. Cutting, energy spawning and
 * ResetSnakeSizeAndAllParamsAndPoints return the snake to respawnSize and to the captured or
 * ...Awake values, keeping bodyParts and snakeBodyParts the same length and order.
 */
namespace Assets.com.DalteNo.snakeIO.snake
{
    using Assets.com.DalteNo.snakeIO.energy;
    using Assets.com.DalteNo.snakeIO.managers;
    using Assets.com.DalteNo.snakeIO.scriptableObjects;
    using System;
    using UnityEngine;

    public class SnakeSizeModule : MonoBehaviour
    {
        public SnakeRefsCore snakeRefsCore;
        #region Fields - Auto
        /// <summary>
        /// Speed read from snakeModule in Awake. ResetSnakeSizeAndAllParamsAndPoints restores it,
        /// which undoes every speed step.
        /// </summary>
        [Header("auto set")]
        public float speedAwake;
        #endregion
        #region Fields - Private

        #region Counters

        /// <summary>
        /// Points gathered toward the next scale step. When it passes pointsPerScaleIncrement, the
        /// whole amount is applied as a multiple of one step and the counter drops to 0, so nothing
        /// carries over.
        /// </summary>
        [Header("other")]
        private float scalePointsCounter;
        /// <summary>
        /// Same scheme as scalePointsCounter, measured against pointsPerSpeedIncrement.
        /// </summary>
        private float speedPointsCounter;
        /// <summary>
        /// Running sum of the camera z translations applied by scale steps. It is compared against
        /// maxCameraDistance and zeroed when the camera offset is reset, and only the local player
        /// changes it.
        /// </summary>
        private float cameraTranslationCounter;

        #endregion

        #endregion
        #region Fields - Public

        #region Public for debug
        /// <summary>
        /// maxLength_lengthCounter collects the fraction of a piece earned each time points arrive
        /// while the snake is already at maxLength, so the eating effect still plays roughly once
        /// per pointsPerPiece points.
        /// </summary>
        [Header("Public for debug")]
        #region Eating vfx counters
        [Header("Eating vfx counters - after max length")]
        public float maxLength_lengthCounter;
        #endregion

        #endregion
        /// <summary>
        /// Number of body parts kept by DestroyPlayerAndCreateEnergy; parts from this index onward
        /// are cut.
        /// </summary>
        public int respawnSize = 7;

        [Header("Analog size params")]
        #region Length params
        [Header("Length")]
        public int maxLength = 500;
        /// <summary>
        /// Whether gaining at least one whole piece plays snakeEatingVFX; the next flag limits that
        /// to the local player.
        /// </summary>
        public bool pulseBodyPartsOnLengthIncrease = true;
        public bool pulseBodyPartsOnLengthIncreaseOnlyLocalPlayer = true;
        #endregion
        #region Camera params
        /// <summary>
        /// maxCameraDistance bounds the absolute value of cameraTranslationCounter before another
        /// camera step is allowed.
        /// </summary>
        [Header("Camera")]
        public float maxCameraDistance = 60;
        #endregion

        #region Length params

        [Header("Length")]
        [Tooltip("100 means every 100 points a piece will be added")]
        public int pointsPerPiece = 100;
        #endregion
        #region Other params

        #region Size
        /// <summary>
        /// maxScale is compared with the head's current x scale before a step is applied, so the
        /// step that crosses it can leave the scale above maxScale.
        /// </summary>
        [Header("Size")]
        public float maxScale = 3;
        /// <summary>
        /// Each increment below is multiplied by how many steps' worth of points were collected.
        /// For example, 250 points at 100 per step gives 2.5 times each increment.
        /// </summary>
        public float pointsPerScaleIncrement = 100;
        public float scaleIncrement = .1f;
        public float minDistanceToHeadIncrement = .1f;
        public float distanceBetweenPiecesIncrement = .01f;
        public float minRecordDistanceIncrement = .1f;
        public float cameraZTranslationIncrement = -.25f;
        #endregion
        #region Speed
        [Header("Speed")]
        public float pointsPerSpeedIncrement = 300;
        /// <summary>
        /// Used for non-AI snakes. The next field replaces it when playerType is PlayerType.AI.
        /// </summary>
        public float speedIncrement = 1;
        [Tooltip("Applied after ")]
        public float speedIncrement_AI_AI_AI_AI_AI_AI = 1;
        #endregion

        #region Energy
        [Header("Energy")]
        [Tooltip("0 means start at head, 1 means from first body piece ...")]
        public int energySpawnStartIndex = 2;
        #endregion

        #endregion
        #endregion
        #region Methods

        /// <summary>
        /// Captures the starting speed that the reset restores.
        /// </summary>
        private void Awake()
        {
            speedAwake = snakeRefsCore.snakeModule.Speed;
        }

        /// <summary>
        /// Order matters: length runs first, so freshly added parts already exist when a scale step
        /// rewrites every part's scale. Parts added without a scale step copy the head's scale in
        /// AddBodyPart.
        /// </summary>
        public void IncreaseSizAndLengthUsingPoints(long pointsToAdd)
        { 
            IncreaseLengthUsingPoints(pointsToAdd);
            IncreaseSpeedUsingPoints(pointsToAdd);
            IncreaseScaleUsingPoints(pointsToAdd);
        }

        private void IncreaseScaleUsingPoints(long pointsToAdd)
        {
            scalePointsCounter += (int)pointsToAdd;

            // The head's x scale stands for the whole snake, because every part gets the same
            // uniform scale.
            float snakeScale = GetSnakeScale();

            // The comparison is strict: with the default threshold of 100, a counter of exactly
            // 100 waits for more points.
            if (snakeScale < maxScale && scalePointsCounter > pointsPerScaleIncrement)
            {
                // Example: a counter of 250 with pointsPerScaleIncrement 100 gives 2.5, so scale
                // grows by 0.25 and each spacing field by 2.5 times its increment. The counter
                // then restarts at 0.
                float relativePointsCounter = (float)scalePointsCounter / pointsPerScaleIncrement;
                scalePointsCounter = 0;
                float snakeSize = AddSnakeScale(relativePointsCounter * scaleIncrement);

                //Update fake size (as if server)
                snakeRefsCore.ioPlayerData.ScaleFake = snakeSize;
                
                //Modify other snake params
                snakeRefsCore.snakeModule.minDistanceToHead += relativePointsCounter * minDistanceToHeadIncrement;
                snakeRefsCore.snakeModule.minRecordDistance += relativePointsCounter * minRecordDistanceIncrement;
                snakeRefsCore.snakeModule.distanceBetweenPieces += relativePointsCounter * distanceBetweenPiecesIncrement;
                // spawnDistance on snakeModule_MoveHeadOnly grows by its own per-step increment,
                // which is held on that module.
                snakeRefsCore.snakeModule_MoveHeadOnly.spawnDistance += relativePointsCounter * snakeRefsCore.snakeModule_MoveHeadOnly.spawnDistanceIncrement;
                
                //Modify FOV (inverse)
                if(snakeRefsCore.playerType == PlayerType.LocalPlayer)
                {
                    // cameraZTranslationIncrement defaults to negative, so this counter falls; its size
                    // is held to maxCameraDistance as the camera moves back.
                    if (Mathf.Abs(cameraTranslationCounter) < maxCameraDistance)
                    {
                        // With the defaults, 2.5 steps give 2.5 × -0.25 = -0.625 on local z, and
                        // cameraTranslationCounter tracks the running total.
                        float zTranslation = relativePointsCounter * cameraZTranslationIncrement;
                        Assets.com.cyborgAssets.camera.CameraFollowCyborg.instance.TranslateInLocalSpace(0, 0, zTranslation);
                        cameraTranslationCounter += zTranslation; 
                    }
                }
            }
        }

        

        private void IncreaseSpeedUsingPoints(long pointsToAdd)
        {
            // Current speed and the cap are read before the counter update. Snakes for which
            // IsAI() is true use AIMaximumSpeed as the cap.
            float snakeSpeed = snakeRefsCore.snakeModule.Speed;
            float maximumSpeedForLocal = snakeRefsCore.snakeModule.maximumSpeed;

            if (snakeRefsCore.IsAI())
            {
                maximumSpeedForLocal = snakeRefsCore.snakeModule.AIMaximumSpeed;
            }

            speedPointsCounter += (int)pointsToAdd;
            // Both conditions are needed: strictly more than pointsPerSpeedIncrement points, and
            // speed still under the cap. The step is added in full, so the final speed can end
            // above the cap.
            if (speedPointsCounter > pointsPerSpeedIncrement && snakeSpeed < maximumSpeedForLocal)
            {
                // Example: 450 points at 300 per step give 1.5, which adds 1.5 × speedIncrement,
                // or 1.5 × the AI increment for PlayerType.AI.
                float relativePointsCounter = (float)speedPointsCounter / pointsPerSpeedIncrement;
                float additionalSpeed = relativePointsCounter * speedIncrement;
                if (snakeRefsCore.playerType == PlayerType.AI)
                {
                    additionalSpeed = relativePointsCounter * speedIncrement_AI_AI_AI_AI_AI_AI;
                }

                snakeRefsCore.snakeModule.Speed += additionalSpeed;

                // The counter resets only when a step was taken; otherwise points keep
                // accumulating, even while at the cap.
                speedPointsCounter = 0;
            }
        }

        private void IncreaseLengthUsingPoints(long pointsToAdd)
        {
            // The cap uses the real bodyParts count, while progress is tracked in the fractional
            // LengthFake on ioPlayerData.
            int snakeLength = GetSnakeLength();
            if(snakeLength < maxLength)
            {
                // Fraction of a piece earned; for example, 150 points at 100 per piece is 1.5.
                float createBodyPart = (float )pointsToAdd / (float)pointsPerPiece;
                 
                int lastFloorLength = (int)snakeRefsCore.ioPlayerData.LengthFake;
                float floatLength = snakeRefsCore.ioPlayerData.LengthFake + createBodyPart;
                // Example: LengthFake 7.6 + 1.5 = 9.1. The floors 7 and 9 differ by 2, so two
                // parts are added and LengthFake becomes 9.1, keeping the 0.1 for next time.
                int flooredNewLength = (int)floatLength;

                if (lastFloorLength < flooredNewLength)
                {
                    int amountToAdd = flooredNewLength - lastFloorLength;
                    for (int i = 0; i < amountToAdd; i++)
                    {
                        AddBodyPart();
                    }

                    // The eating effect plays once per call that adds parts, however many parts
                    // were added.
                    if (pulseBodyPartsOnLengthIncrease)
                    {
                        if (pulseBodyPartsOnLengthIncreaseOnlyLocalPlayer)
                        {
                            if (snakeRefsCore.IsLocalPlayer())
                            {
                                snakeRefsCore.snakeEatingVFX.PlayEatingVFX();
                            }
                        }
                        else
                        {
                            snakeRefsCore.snakeEatingVFX.PlayEatingVFX();
                        }
                    } 
                }
                // Stored even when no whole part was gained, so fractions accumulate across calls.
                snakeRefsCore.ioPlayerData.LengthFake = floatLength; 
            }
            else
            {
                // At maxLength no parts are added; points only drive the effect counter.
                float vfxCounter = (float)pointsToAdd / (float)pointsPerPiece;
                maxLength_lengthCounter += vfxCounter;
                // The comparison is strict: 0.6 + 0.6 = 1.2 triggers and leaves 0.2, while exactly
                // 1.0 waits for the next call. Only the integer part is removed, so several
                // pieces' worth at once still yields one effect.
                if (maxLength_lengthCounter > 1)
                {
                    maxLength_lengthCounter -= (int)maxLength_lengthCounter;
                    if (pulseBodyPartsOnLengthIncrease)
                    {
                        if (pulseBodyPartsOnLengthIncreaseOnlyLocalPlayer)
                        {
                            if (snakeRefsCore.IsLocalPlayer())
                            {
                                snakeRefsCore.snakeEatingVFX.PlayEatingVFX();
                            }
                        }
                        else
                        {
                            snakeRefsCore.snakeEatingVFX.PlayEatingVFX();
                        }
                    } 
                }
            }
        }

        /// <summary>
        /// Length is not changed here: LengthFake is resynced to the current part count, so callers
        /// cut parts first, as DestroyPlayerAndCreateEnergy does. Everything else goes back to
        /// start values, and invincibility is cleared.
        /// </summary>
        [EditorButton]
        public void ResetSnakeSizeAndAllParamsAndPoints()
        {
            //Length
            snakeRefsCore.ioPlayerData.LengthFake = GetSnakeLength();

            //Size
            ResetScale_Camera_BodyPartsDistance();

            //Speed
            snakeRefsCore.snakeModule.Speed = speedAwake;
            // Only the speed counter is cleared here. The scale counter is cleared inside
            // ResetScale_Camera_BodyPartsDistance, and maxLength_lengthCounter is kept.
            speedPointsCounter = 0;

            //Kill
            snakeRefsCore.snakeKillModule.ResetKillCount();

            //Score
            snakeRefsCore.ioPlayerData.SetPoints(0);
        
            //Invinsibility
            for (int i = 0; i < snakeRefsCore.snakeModule.snakeBodyParts.Count; i++)
            {
                // Re-enables every part's own collider through snakeBodyParts before invincibility
                // is cancelled.
                snakeRefsCore.snakeModule.snakeBodyParts[i].colliderMine.enabled = true;
            }
            snakeRefsCore.SnakeDestroyerModule.CancelInvinsible();

            //AI
            snakeRefsCore.snakeAIModule.ResetAIVars();
        }

        /// <summary>
        /// Undoes all scale steps. Every part and the head trigger go back to scale 1, the spacing
        /// fields go back to their ...Awake copies, and for the local player the camera offset is
        /// reset through CameraFollowCyborg.
        /// </summary>
        private void ResetScale_Camera_BodyPartsDistance()
        {
            //Set overall size
            SetSnakeScale_NEVER_CALL_EXTERNALLY(Vector3.one);
            snakeRefsCore.ioPlayerData.ScaleFake = 1;
            scalePointsCounter = 0;


            //Set modified params
            snakeRefsCore.snakeModule.minDistanceToHead = snakeRefsCore.snakeModule.minDistanceToHeadAwake;
            snakeRefsCore.snakeModule.distanceBetweenPieces = snakeRefsCore.snakeModule.distanceBetweenPiecesAwake;
            snakeRefsCore.snakeModule.minRecordDistance = snakeRefsCore.snakeModule.minRecordDistanceAwake;
            snakeRefsCore.snakeModule_MoveHeadOnly.spawnDistance = snakeRefsCore.snakeModule_MoveHeadOnly.spawnDistanceAwake;

            //Reset FOV 
            if (snakeRefsCore.playerType == PlayerType.LocalPlayer)
            {
                Assets.com.cyborgAssets.camera.CameraFollowCyborg.instance.ResetOffsetAndReposition();
                cameraTranslationCounter = 0;
            }
        }


        #region Setters & Getters
        /// <summary>
        /// Length is the number of transforms in bodyParts, with the head included at index 0.
        /// </summary>
        public int GetSnakeLength() => snakeRefsCore.snakeModule.bodyParts.Count;
        /// <summary>
        /// Applies a preset from snakeSizeListSO instead of growing from points. The camera is
        /// translated only while the preset's isSizeUsed is false. That flag is set at the end on
        /// the returned object, so a later call that receives the same object skips the camera move
        /// but still reapplies scale, spacing and particle values.
        /// </summary>
        public void SetSnakeSizeLevel(int newSizeLevel)
        {
            SnakeSizeSO snakeSizeSO = snakeRefsCore.snakeSizeListSO.GetSnakeSizeSO(newSizeLevel);

            //Set Overall snake scale
            SetSnakeScale_NEVER_CALL_EXTERNALLY(snakeSizeSO.scale);

            //Set camera size based on size level
            if (!snakeSizeSO.isSizeUsed)
            {
                Assets.com.cyborgAssets.camera.CameraFollowCyborg.instance.TranslateInLocalSpace(0, 0, snakeSizeSO.cameraLocalZTranslation);
            }

            //Set snake params based on size level 
            snakeRefsCore.snakeModule.minDistanceToHead = snakeSizeSO.minDistanceToHead;
            snakeRefsCore.snakeModule.distanceBetweenPieces = snakeSizeSO.distanceBetweenPieces;
            snakeRefsCore.snakeModule.minRecordDistance = snakeSizeSO.minRecordDistance;

            //Set particle shit
            snakeRefsCore.dustParticles.startSize = snakeSizeSO.particleStartSize;
            snakeRefsCore.dustParticles.startSpeed = snakeSizeSO.particleStartSpeed;

            //Prevent changing these params for current item
            snakeSizeSO.isSizeUsed = true;
        }
        /// <summary>
        /// Reads the head's x scale, so at least one part is required.
        /// </summary>
        public float GetSnakeScale() => snakeRefsCore.snakeModule.bodyParts[0].localScale.x;
        /// <summary>
        /// Falls back to the head when the snake has fewer than two parts.
        /// </summary>
        public float GetSnakeScaleFirstBodyPart() => snakeRefsCore.snakeModule.bodyParts.Count>=2?snakeRefsCore.snakeModule.bodyParts[1].localScale.x:GetSnakeScale();
        private Vector3 GetSnakeBodyMeshRendererDefaultScale() => Vector3.one;
        #endregion
        #region Size actions - Private 
        /// <summary>
        /// Adds the same amount on all three axes to the head's scale and spreads the result to
        /// every part. It returns the new x, which the caller stores as ScaleFake.
        /// </summary>
        private float AddSnakeScale(float scaleToAdd)
        {
            Vector3 initialScale = snakeRefsCore.snakeModule.bodyParts[0].transform.localScale;
            Vector3 newScale = initialScale + new Vector3(scaleToAdd, scaleToAdd, scaleToAdd);

            SetSnakeScale_NEVER_CALL_EXTERNALLY(newScale);
            return newScale.x;
        }
        /// <summary>
        /// Sets one uniform scale on every transform in bodyParts and on openHeadTriggerTransform.
        /// </summary>
        public void SetSnakeScale_NEVER_CALL_EXTERNALLY(Vector3 snakeScale)
        {
            //Modify each body part scale
            for (int i = 0; i < snakeRefsCore.snakeModule.bodyParts.Count; i++)
            {
                snakeRefsCore.snakeModule.bodyParts[i].localScale = snakeScale;
            }
            //Modify head trigger open scale
            snakeRefsCore.openHeadTriggerTransform.localScale = snakeScale;
        }
        #endregion
        #region Add/remove body parts
        /// <summary>
        /// Appends a part at the tail's current position; bodyParts must not be empty.
        /// </summary>
        [EditorButton]
        public void AddBodyPart()
        {
            AddBodyPart(snakeRefsCore.snakeModule.bodyParts[snakeRefsCore.snakeModule.bodyParts.Count - 1].position);
        }
        private void AddBodyPart(Vector3 newBodyPartPosition)
        {
            //Create Object 
            var bodyPartGameObject = snakeRefsCore.bodyPrefab;
            var parentList = snakeRefsCore.snakeModule.bodyParts;

            // The tail's pose seeds the spawn; the position is then overwritten with
            // newBodyPartPosition.
            var lastBodyPart = parentList[parentList.Count - 1]; 
            
            //Spawn body instance
            var bodyPartInstance = bodyPartGameObject.Spawn(lastBodyPart.position, lastBodyPart.rotation).transform;
            // worldPositionStays true keeps the spawned pose while parenting under this object.
            bodyPartInstance.SetParent(transform, true);

            bodyPartInstance.position = newBodyPartPosition;

            //Set body part index 
            int bodyPartIndex = parentList.Count;

            //Set Snake script params - index, snakeRefsCore, set collider to self (mine)
            SnakeBodyPart snakeBodyPart = bodyPartInstance.gameObject.GetComponent<SnakeBodyPart>();
            if(snakeBodyPart == null)
            {
                snakeBodyPart = bodyPartInstance.gameObject.AddComponent<SnakeBodyPart>();
            }
            snakeBodyPart.indexInArray = bodyPartIndex;
            snakeBodyPart.snakeRefsCore = snakeRefsCore;
            // The part's collider is enabled whatever state the spawned instance had.
            snakeBodyPart.colliderMine.enabled = true;

            //Set body part scale
            float snakeScale = GetSnakeScale();

            // New parts copy the head scale, so an already grown snake matches. A following scale
            // step rescales them anyway.
            snakeBodyPart.transform.localScale = new Vector3(snakeScale, snakeScale, snakeScale);

            //Set body part parent
            parentList.Add(bodyPartInstance);

            // Both lists get one entry per part, so bodyParts and snakeBodyParts stay
            // index-aligned for CutAllPartsFrom.
            snakeRefsCore.snakeModule.snakeBodyParts.Add(snakeBodyPart);
        }
        #endregion
        #region Create Energy or cut parts
        /// <summary>
        /// Collects the positions of parts from energySpawnStartIndex to the tail and hands them to
        /// EnergySpawnManager with doubleEnergy. For example, 10 parts with a start of 2 give 8
        /// positions from indices 2 to 9. With fewer than energySpawnStartIndex parts, the array
        /// length is negative and allocation throws.
        /// </summary>
        public void CreateEnergy()
        {
            var snakeParts = snakeRefsCore.snakeModule.bodyParts;
            Vector3[] positions = new Vector3[snakeParts.Count - energySpawnStartIndex];
            for (int i = energySpawnStartIndex; i < snakeParts.Count; i++)
            {
                positions[i - energySpawnStartIndex] = snakeParts[i].position;
            }
            ManagersRefs.instance.EnergySpawnManager.SpawnEnergyRandomizePosition(doubleEnergy: true, positions);
        }

        [EditorButton]
        public void DestroyPlayerAndCreateEnergy(bool createEnergy = true, bool resetSizeAndAllParams = true)
        {
            // Energy is spawned before the cut, so the positions of the parts about to be recycled
            // are still available.
            if (createEnergy)
            {
                CreateEnergy();
            }            

            //Set length to respawn size
            CutAllPartsFrom(respawnSize);
          
            // The reset runs after the cut because it resyncs LengthFake to the remaining part
            // count.
            if (resetSizeAndAllParams)
            {
                ResetSnakeSizeAndAllParamsAndPoints();
            }
        }
        /// <summary>
        /// Spawns one energy per removed part at its position and sets level 1 on
        /// EnergyModule.lastEnabled right after each spawn, then cuts. Cutting from 0 removes the
        /// head too, so the whole snake object is deactivated.
        /// </summary>
        public void CutAllPartsFromAndCreateEnergy(int startIndexIncluded)
        {
            var bodyPartsTransform = snakeRefsCore.snakeModule.bodyParts;

            for (int i = startIndexIncluded; i < bodyPartsTransform.Count; i++)
            {
                Transform bodyPart = bodyPartsTransform[i];
                snakeRefsCore.managersRefs.instantiationManager.SpawnEnergy_DEPRICATED(bodyPart.position);
                EnergyModule.lastEnabled.SetEnergyLevel(1);
            }
            CutAllPartsFrom(startIndexIncluded);

            if(startIndexIncluded == 0)
            {
                gameObject.SetActive(false);
            }
        }
        /// <summary>
        /// Recycles and unparents each part from startIndexIncluded to the tail, then removes the
        /// same range from bodyParts and snakeBodyParts. An index at or past the count changes
        /// nothing.
        /// </summary>
        public void CutAllPartsFrom(int startIndexIncluded)
        {
            var bodyPartsTransform = snakeRefsCore.snakeModule.bodyParts;

            for (int i = startIndexIncluded; i < bodyPartsTransform.Count; i++)
            {
                Transform bodyPart = bodyPartsTransform[i];
                bodyPart.gameObject.Recycle();
                bodyPart.SetParent(null);
            }

            // The ranges are removed after the loop, so the loop's indices stay valid while it
            // runs.
            if (startIndexIncluded < bodyPartsTransform.Count)
            {
                bodyPartsTransform.RemoveRange(startIndexIncluded, bodyPartsTransform.Count - startIndexIncluded);
                var deletedRangeCount = snakeRefsCore.snakeModule.snakeBodyParts.Count - startIndexIncluded;
                snakeRefsCore.snakeModule.snakeBodyParts.RemoveRange(startIndexIncluded, deletedRangeCount);
            }
        }
        #endregion

        #region Trailer ONLY

        /// <summary>
        /// Feeds exactly pointsPerScaleIncrement points to both scale and speed. Because the checks
        /// are strict, the first call after a reset only fills the scale counter, since 100 is not
        /// &gt; 100. The second call reaches 200 and applies 2 scale steps. With the default 300,
        /// speed steps on the fourth call, at 400 points.
        /// </summary>
        public void TrailerONLY_IncreaseScaleAndSpeedParameters()
        {
            IncreaseScaleUsingPoints((long)pointsPerScaleIncrement);
            IncreaseSpeedUsingPoints((long)pointsPerScaleIncrement); 
        }

        /// <summary>
        /// Restores scale, spacing and camera without touching length, speed or points.
        /// </summary>
        public void TrailerONLY_ResetScaleParamters()
        {
            ResetScale_Camera_BodyPartsDistance(); 
        }
        #endregion
        #endregion
    }
}
