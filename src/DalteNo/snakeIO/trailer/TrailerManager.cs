/*
 * Editor-button and start-up utilities that drive a running snake match from the Inspector: reset
 * the play test, add or remove AI snakes, change lengths, speeds, energy counts, skins, ground
 * skins, GUI, cursor and camera. Almost every action first refreshes managersRefs from the
 * ManagersRefs singleton, then either works through managersRefs.localPlayer or walks every
 * Player-tagged GameObject and reaches its modules through its SnakeRefsCore component. Several
 * length and speed actions read one reference snake and copy the derived value onto all snakes, so
 * every snake shares the same begin, respawn and speed settings afterwards. Start runs after Awake
 * has cached the main camera.
 */
using Assets.com.cyborgAssets.camera;
using Assets.com.cyborgAssets.score.olScore;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.com.DalteNo.snakeIO.trailer
{
    /// <summary>
    /// The public parameterless methods marked EditorButton are the entry points; the methods with
    /// a bool or float argument let other code force a state instead of toggling it.
    /// </summary>
    public class TrailerManager : MonoBehaviour
    {
        /// <summary>
        /// Prefab instantiated by EnemyAdd1; it must carry SnakeRefsCore and SnakeController
        /// components.
        /// </summary>
        public GameObject snakePrefab;

        /// <summary>
        /// Second follow camera that CameraTrailerToggle swaps in place of mainCamera and that the
        /// zoom buttons move along its local z axis.
        /// </summary>
        public CameraFollowCyborg trailerCamera;
        public Camera mainCamera;

        /// <summary>
        /// Skin assets applied to the local player by the matching Skins button methods;
        /// SkinsDragon also runs from Start when autoSkinDragon is set.
        /// </summary>
        public SnakeSkinSO skinDragon;
        public SnakeSkinSO skinGreen;
        public SnakeSkinSO skinBlue;
        public SnakeSkinSO skinTruck;
        public SnakeSkinSO skinTrainGreen;
        public SnakeSkinSO skinTrainBlue;
        public SnakeSkinSO skinPink;

        /// <summary>
        /// Object whose active state GUIFPSCounterToggle flips.
        /// </summary>
        public GameObject fpsGUI;

        /// <summary>
        /// Overwritten from ManagersRefs.instance by GetManagersRefs before almost every use, so a
        /// value assigned in the Inspector does not survive.
        /// </summary>
        [Header("Auto set")]
        public ManagersRefs managersRefs;

        /// <summary>
        /// Kept equal to the inverse of Cursor.visible by MouseShowToggle.
        /// </summary>
        public bool hideCursor = true;
        /// <summary>
        /// When set, Start flips the local player's losingEnabled flag once; it toggles the flag
        /// rather than forcing it to false.
        /// </summary>
        public bool autoTogglePlayerInvincible = true;
        public bool autoSkinDragon = true;


        /// <summary>
        /// Caches the camera here because Camera.main only returns an enabled camera, and
        /// CameraTrailerToggle later disables this one and must be able to re-enable it.
        /// </summary>
        private void Awake()
        {
            mainCamera = Camera.main;
        }

        // Start is called before the first frame update
        void Start()
        {

            // Order matters: the losing toggle and the skin both reach ManagersRefs.instance, so
            // that singleton must already be set when Start runs.
            if (hideCursor)
                Cursor.visible = false;

            if (autoTogglePlayerInvincible)
                ToggleLocalPlayerLosingEnabled();

            if (autoSkinDragon)
                SkinsDragon();
        }

        /// <summary>
        /// Puts the match back into a pre-start state: score, player points and saved highscore
        /// cleared, start flags reset, and every snake destroyed and respawned.
        /// </summary>
        [EditorButton]
        public void A_PlayTest_Reset()
        {
            GetManagersRefs();

            OLScoreManager.instance.SetScore(0);


            managersRefs.localPlayer.ioPlayerData.SetPoints(0);
            // Also deletes the persisted highscore, not only the running score.
            OLScoreManager.instance.RemoveSavedHighscoreOnly_CAREFUL_CAREFUL_PLAYTEST_ONLY_METHOD();

            MainMenuGUISnakeIO.startWasPressed = false;

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                // Runs for every snake, AI and local player alike, before the local player gets
                // its extra play-button steps.
                refsCore.SnakeDestroyerModule.DestroySnakeAndRespawnPlayerActions();

                if (refsCore.playerType == PlayerType.LocalPlayer)
                {
                    refsCore.SnakeDestroyerModule.LocalPlayerPlayButtonActions();
                    // Cleared right after LocalPlayerPlayButtonActions, so the static flag reads
                    // false once the reset finishes.
                    SnakeDestroyerModule.playButtonWasPressed = false;
                }

                // Every controller ends disabled, so all snakes stay frozen until something
                // enables them again, for example PauseGameToggle.
                refsCore.snakeController.enabled = false;
            }
        }

        /// <summary>
        /// Spawns one AI snake at a random energy spawn position, registers it in snakesList and
        /// unpauses it.
        /// </summary>
        [EditorButton]
        public void EnemyAdd1()
        {
            GetManagersRefs();

            // The local player is captured before the spawn and written back afterwards, together
            // with the follow camera target. Whatever the new snake's components do on creation,
            // localPlayer and the camera still end on the original player.
            SnakeRefsCore currentActivePlayer = managersRefs.localPlayer;


            Vector3 position = managersRefs.EnergySpawnManager.GetRandomPosition();


            GameObject copyGO = (GameObject)Instantiate(snakePrefab, position, Quaternion.identity);
            // Time.time is appended so that snakes added at different moments get distinguishable
            // names.
            copyGO.name = "Added Enemy " + Time.time.ToString();

            SnakeRefsCore snakeRefsNew = copyGO.GetComponent<SnakeRefsCore>();
            snakeRefsNew.MakeItAI();


            managersRefs.snakesList.Add(snakeRefsNew);


            SnakeController controller = copyGO.GetComponent<SnakeController>();
            controller.UnPauseSnake();

            managersRefs.localPlayer = currentActivePlayer;
            CameraFollowCyborg.instance.target = currentActivePlayer.snakeHeadModule.transform;
            Debug.Log("Added enemy");
        }

        /// <summary>
        /// Removes at most one AI snake: the first AI found in tag search order.
        /// </summary>
        [EditorButton]
        public void EnemyAddM1()
        {
            GetManagersRefs();
            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            // The Player tag covers the local player as well, so two or fewer tagged objects means
            // at most one AI remains, and that last one is kept.
            if (snakes.Length <= 2)
            {
                Debug.LogFormat("Only 1 enemy left, won't remove him, this creates some bugs with scoreboard manager");
                return;
            }

            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();

                if (refsCore.playerType == PlayerType.AI)
                {
                    // Removed from snakesList before the GameObject is destroyed, so the list
                    // never keeps a reference to the destroyed snake.
                    managersRefs.snakesList.Remove(refsCore);
                    // DestroyImmediate removes the object at once instead of at the end of the
                    // frame, so a later tag search in the same frame no longer finds it.
                    DestroyImmediate(snakes[i]);
                    Debug.Log("removed enemy");
                    break;
                }
            }
        }

        /// <summary>
        /// Respawns only AI snakes, passing true to the destroyer; the local player is left as it
        /// is.
        /// </summary>
        [EditorButton]
        public void EnemyRespawnAll()
        {
            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();
                if (refsCore.playerType == PlayerType.AI)
                {
                    refsCore.SnakeDestroyerModule.DestroySnakeAndRespawnPlayerActions(true);
                }
            }

            Debug.Log("Respawned all snakes");
        }


        /// <summary>
        /// Raises the shared default length by one. The new size comes from the respawnSize of
        /// snakes[0], whichever Player-tagged object the search returns first, so at least one such
        /// object must exist. For example, respawnSize 5 gives 6 on every snake.
        /// </summary>
        [EditorButton]
        public void LengthDefaultAdd1()
        {
            GameObject[] snakes = GetAllSnakes();
            SnakeRefsCore localRefs = snakes[0].GetComponent<SnakeRefsCore>();


            int newSizeTotal = localRefs.snakeSizeModule.respawnSize + 1;

            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();

                refsCore.snakeModule.beginSize = newSizeTotal;
                refsCore.snakeSizeModule.respawnSize = newSizeTotal;

                // Grows each snake one part at a time until it reaches the new size; snakes
                // already at or above it get no parts.
                while (refsCore.snakeSizeModule.GetSnakeLength() < newSizeTotal)
                    refsCore.snakeSizeModule.AddBodyPart();
            }

            Debug.Log("Changed size to = " + newSizeTotal);
        }

        /// <summary>
        /// Lowers the default begin and respawn size by one, floored at 1: respawnSize 1 stays 1.
        /// Existing bodies are not cut, so the change only shows after a respawn.
        /// </summary>
        [EditorButton]
        public void LengthDefaultAddM1()
        {
            GameObject[] snakes = GetAllSnakes();


            SnakeRefsCore localRefs = snakes[0].GetComponent<SnakeRefsCore>();

            int newSizeTotal = Mathf.Max(1, localRefs.snakeSizeModule.respawnSize - 1);

            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();

                refsCore.snakeModule.beginSize = newSizeTotal;
                refsCore.snakeSizeModule.respawnSize = newSizeTotal;
            }


            Debug.Log("Changed size to = " + newSizeTotal);
        }

        /// <summary>
        /// Adds three parts to every AI snake and sets their begin and respawn sizes to the current
        /// length of snakes[0] plus 3. For example, a reference length of 10 sets 13 on all AIs,
        /// whatever each AI's own length is.
        /// </summary>
        [EditorButton]
        public void LengthEnemiesAdd3()
        {
            GameObject[] snakes = GetAllSnakes();
            SnakeRefsCore localRefs = snakes[0].GetComponent<SnakeRefsCore>();

            int newSizeTotal = localRefs.snakeSizeModule.GetSnakeLength() + 3;

            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();

                // The local player keeps its length and its begin and respawn sizes.
                if (refsCore.IsLocalPlayer())
                    continue;

                refsCore.snakeSizeModule.AddBodyPart();
                refsCore.snakeSizeModule.AddBodyPart();
                refsCore.snakeSizeModule.AddBodyPart();


                refsCore.snakeModule.beginSize = newSizeTotal;
                refsCore.snakeSizeModule.respawnSize = newSizeTotal;
            }

            Debug.Log("added 3 pieces, new size = " + newSizeTotal);
        }

        /// <summary>
        /// Shrinks every AI by three parts. The shared begin and respawn size is the reference
        /// snake's length minus 3, floored at 2: lengths 10 and 4 give 7 and 2.
        /// </summary>
        [EditorButton]
        public void LengthEnemiesAddM3()
        {
            GameObject[] snakes = GetAllSnakes();
            SnakeRefsCore localRefs = snakes[0].GetComponent<SnakeRefsCore>();

            int newSizeTotal = localRefs.snakeSizeModule.GetSnakeLength() - 3;
            if (newSizeTotal <= 2)
                newSizeTotal = 2;

            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();

                if (refsCore.IsLocalPlayer())
                    continue;

                int snakeLength = refsCore.snakeSizeModule.GetSnakeLength();
                int newSnakeLength = snakeLength - 3;
                // A snake whose length minus 3 is 1 or less, for example length 4, is skipped
                // entirely. It is not cut, and its begin and respawn sizes stay unchanged.
                if (newSnakeLength <= 1)
                    continue;

                // The target length is passed as the index from which parts are cut: a snake of
                // length 9 is cut from index 6.
                refsCore.snakeSizeModule.CutAllPartsFrom(newSnakeLength);

                refsCore.snakeModule.beginSize = newSizeTotal;
                refsCore.snakeSizeModule.respawnSize = newSizeTotal;
            }

            Debug.Log("removed 3 pieces, new size = " + newSizeTotal);
        }

        /// <summary>
        /// Adds three parts to each local player snake and leaves begin and respawn sizes alone, so
        /// the gain is lost on respawn.
        /// </summary>
        [EditorButton]
        public void LengthPlayerAdd3()
        {
            GameObject[] snakes = GetAllSnakes();

            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();
                if (refsCore.playerType == PlayerType.LocalPlayer)
                {
                    refsCore.snakeSizeModule.AddBodyPart();
                    refsCore.snakeSizeModule.AddBodyPart();
                    refsCore.snakeSizeModule.AddBodyPart();
                }
            }
        }

        [EditorButton]
        public void LengthPlayerAddM3()
        {
            GameObject[] snakes = GetAllSnakes();

            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();
                if (refsCore.playerType == PlayerType.LocalPlayer)
                {
                    int snakeLength = refsCore.snakeSizeModule.GetSnakeLength();
                    // Never below the head: the cut starts at index 1 at the least.
                    refsCore.snakeSizeModule.CutAllPartsFrom(Mathf.Max(1, snakeLength - 3));
                }
            }
        }

        /// <summary>
        /// Raises the spawn manager's minimum energy count by five.
        /// </summary>
        [EditorButton]
        public void EnergyTotalAdd5()
        {
            GetManagersRefs();

            int totalEnergy = managersRefs.EnergySpawnManager.minimumEnergyCount + 5;
            managersRefs.EnergySpawnManager.minimumEnergyCount = totalEnergy;
            Debug.Log("new energy count = " + totalEnergy);
        }

        [EditorButton]
        public void EnergyTotalAddM5()
        {
            GetManagersRefs();

            // No lower bound is applied here, so repeated presses keep subtracting five.
            int totalEnergy = managersRefs.EnergySpawnManager.minimumEnergyCount - 5;
            managersRefs.EnergySpawnManager.minimumEnergyCount = totalEnergy;
            Debug.Log("new energy count = " + totalEnergy);
        }


        /// <summary>
        /// Recycles every object tagged IOEatableObject and then sets the minimum energy count to
        /// 0. The order matters: the recycle happens before the minimum changes.
        /// </summary>
        [EditorButton]
        public void EnergyRecycleAll()
        {
            GameObject[] energy = GameObject.FindGameObjectsWithTag("IOEatableObject");

            foreach (GameObject go in energy)
            {
                go.Recycle();
            }

            GetManagersRefs();
            managersRefs.EnergySpawnManager.minimumEnergyCount = 0;
        }


        /// <summary>
        /// Applies a random skin to every snake that is not the local player.
        /// </summary>
        [EditorButton]
        public void SkinsEnemiesRandomize()
        {
            GameObject[] snakes = GetAllSnakes();

            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();
                if (refsCore.playerType != PlayerType.LocalPlayer)
                {
                    refsCore.snakeSkinModule.ApplySkinRandom();
                }
            }
        }

        /// <summary>
        /// Applies a random skin to the local player snake only.
        /// </summary>
        [EditorButton]
        public void SkinsPlayerRandomize()
        {
            GameObject[] snakes = GetAllSnakes();

            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();
                if (refsCore.playerType == PlayerType.LocalPlayer)
                {
                    refsCore.snakeSkinModule.ApplySkinRandom();
                }
            }
        }


        [EditorButton]
        public void SkinsDragon()
        {
            SkinsPlayerApply(skinDragon);
        }

        [EditorButton]
        public void SkinsGreen()
        {
            SkinsPlayerApply(skinGreen);
        }

        [EditorButton]
        public void SkinsBlue()
        {
            SkinsPlayerApply(skinBlue);
        }

        [EditorButton]
        public void SkinsTruck()
        {
            SkinsPlayerApply(skinTruck);
        }

        [EditorButton]
        public void SkinsTrainGreen()
        {
            SkinsPlayerApply(skinTrainGreen);
        }

        [EditorButton]
        public void SkinsTrainBlue()
        {
            SkinsPlayerApply(skinTrainBlue);
        }

        [EditorButton]
        public void SkinsPink()
        {
            SkinsPlayerApply(skinPink);
        }



        /// <summary>
        /// Shared by all Skins buttons: for the local player snake, selects the shop item named
        /// Dragon_Snaky and then applies the skin passed in.
        /// </summary>
        private void SkinsPlayerApply(SnakeSkinSO targetSkin)
        {
            GetManagersRefs();

            GameObject[] snakes = GetAllSnakes();

            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();
                if (refsCore.playerType == PlayerType.LocalPlayer)
                {
                    managersRefs.shopItems.SelectItem(managersRefs.shopItems.GetItem("Dragon_Snaky"));
                    refsCore.snakeSkinModule.ApplySkin(targetSkin);
                }
            }
        }

        [EditorButton]
        public void SpeedIncreaseP1()
        {
            SpeedIncrease(0.1f);
        }

        [EditorButton]
        public void SpeedIncreaseMP1()
        {
            SpeedIncrease(-0.1f);
        }

        /// <summary>
        /// Sets the same base speed on every snake from the local player's current speed plus
        /// speedChange. speedIncrement is a tenth of the gap up to the maximum speed. For example,
        /// speed 5, change 0.1 and maximum 8 give newSpeed 5.1 and increment (8 - 5.1) / 10 = 0.29.
        /// </summary>
        public void SpeedIncrease(float speedChange)
        {
            GetManagersRefs();

            GameObject[] snakes = GetAllSnakes();
            SnakeRefsCore localRefs = managersRefs.localPlayer;
            float newSpeed = localRefs.snakeModule.Speed + speedChange;
            float speedIncrement = (localRefs.snakeModule.maximumSpeed - newSpeed) / 10f;
            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();

                refsCore.snakeModule.Speed = newSpeed;
                // speedAwake and Speed both receive the new value, so the base speed applies both
                // now and after a respawn.
                refsCore.snakeSizeModule.speedAwake = newSpeed;
                refsCore.snakeSizeModule.speedIncrement = speedIncrement;
            }

            Debug.Log("increased speed to  " + newSpeed + " speed increment = " + speedIncrement);
        }



        [EditorButton]
        public void SpeedMaxIncreaseP1()
        {
            SpeedMaxIncrease(0.1f);
        }

        [EditorButton]
        public void SpeedMaxIncreaseMP1()
        {
            SpeedMaxIncrease(-0.1f);
        }

        /// <summary>
        /// Moves the shared maximum speed by change and recomputes the increment against the local
        /// player's current speed. For example, maximum 8, change 0.1 and speed 5 give 8.1 and (8.1
        /// - 5) / 10 = 0.31, written to every snake.
        /// </summary>
        public void SpeedMaxIncrease(float change)
        {
            GetManagersRefs();

            GameObject[] snakes = GetAllSnakes();

            SnakeRefsCore localRefs = managersRefs.localPlayer;

            float newMaxSpeed = localRefs.snakeModule.maximumSpeed + change;
            float speedIncrement = (newMaxSpeed - localRefs.snakeModule.Speed) / 10f;

            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();
                refsCore.snakeModule.maximumSpeed = newMaxSpeed;
                refsCore.snakeSizeModule.speedIncrement = speedIncrement;
            }

            Debug.Log("increased max speed to  " + newMaxSpeed + " speed increment = " + speedIncrement);
        }


        [EditorButton]
        public void GUIGameToggle()
        {
            GUIGameToggleSpecific();
        }


        /// <summary>
        /// All in-game GUI objects take the inverse of the first object's active state, so they end
        /// in step even if they started mixed. forceDisable overrides the result to false.
        /// </summary>
        public void GUIGameToggleSpecific(bool forceDisable = false)
        {
            GetManagersRefs();

            GameObject[] guis = managersRefs.guiInGame;
            bool currentlyActive = guis[0].activeSelf;
            bool newActive = !currentlyActive;

            if (forceDisable)
                newActive = false;

            for (int i = 0; i < guis.Length; i++)
            {
                guis[i].SetActive(newActive);
            }

            // Runs on every call, so the debugger button colour is cleared whether the GUI was
            // shown or hidden. This needs TrailerRefs.instance to be set.
            TrailerRefs.instance.voodooCreativeDashboard.srDebuggerButton.color = Color.clear;

            Debug.LogFormat("GUI Activated = {0}", newActive);
        }

        [EditorButton]
        public void GUIFPSCounterToggle()
        {
            GUIFPSCounterToggleSpecific();
        }

        /// <summary>
        /// Flips fpsGUI; forceDisable overrides the result to hidden.
        /// </summary>
        public void GUIFPSCounterToggleSpecific(bool forceDisable = false)
        {
            GetManagersRefs();

            bool currentlyActive = fpsGUI.activeSelf;
            bool newActive = !currentlyActive;

            if (forceDisable)
                newActive = false;

            fpsGUI.SetActive(newActive);

            Debug.LogFormat("fps Activated = {0}", newActive);
        }

        /// <summary>
        /// Does nothing outside play mode. isPaused holds the value written to every controller's
        /// enabled flag. Toggling takes the inverse of the local player's controller state, so an
        /// enabled controller leads to all controllers disabled. When forced, newPausedState true
        /// gives false and disables every controller.
        /// </summary>
        [EditorButton]
        public void PauseGameToggle(bool forceNewPausedState = false, bool newPausedState = false)
        {
            if (!Application.isPlaying)
            {
                Debug.LogFormat("Not playing, will return");
                return;
            }

            GetManagersRefs();

            GameObject[] snakes = GetAllSnakes();

            SnakeRefsCore localRefs = managersRefs.localPlayer;
            bool isPaused = !localRefs.snakeController.enabled;
            if (forceNewPausedState)
                isPaused = !newPausedState;


            for (int i = 0; i < snakes.Length; i++)
            {
                SnakeRefsCore refsCore = snakes[i].GetComponent<SnakeRefsCore>();

                refsCore.snakeController.enabled = isPaused;
            }

            Debug.Log("set paused to " + isPaused);
        }

        /// <summary>
        /// Steps the local player's energySpawnStartIndex up by one; the decrement below clamps it
        /// at 0.
        /// </summary>
        [EditorButton]
        public void EnergySpawnStartIndex_Add()
        {
            GetManagersRefs();

            managersRefs.localPlayer.snakeSizeModule.energySpawnStartIndex++;
            Debug.LogFormat("energy spawn start index = {0}", managersRefs.localPlayer.snakeSizeModule.energySpawnStartIndex);
        }

        [EditorButton]
        public void EnergySpawnStartIndex_Add_M()
        {
            GetManagersRefs();

            managersRefs.localPlayer.snakeSizeModule.energySpawnStartIndex--;

            if (managersRefs.localPlayer.snakeSizeModule.energySpawnStartIndex < 0)
                managersRefs.localPlayer.snakeSizeModule.energySpawnStartIndex = 0;

            Debug.LogFormat("energy spawn start index = {0}", managersRefs.localPlayer.snakeSizeModule.energySpawnStartIndex);
        }

        /// <summary>
        /// Sets the local player's losingEnabled flag directly, unlike the toggle below.
        /// </summary>
        public void ToggleLocalPlayerLosingEnabledForce(bool losingEnabled)
        {
            GetManagersRefs();

            managersRefs.localPlayer.SnakeDestroyerModule.losingEnabled = losingEnabled;
        }

        [EditorButton]
        public void ToggleLocalPlayerLosingEnabled()
        {
            GetManagersRefs();

            managersRefs.localPlayer.SnakeDestroyerModule.losingEnabled = !managersRefs.localPlayer.SnakeDestroyerModule.losingEnabled;

            Debug.LogFormat("Losing enabled = {0}", managersRefs.localPlayer.SnakeDestroyerModule.losingEnabled);
        }

        /// <summary>
        /// The target state is the inverse of the trailer Camera component's enabled flag. When
        /// enabling, the target, offset and position are copied from the main follow camera first,
        /// so the view starts from the same spot. When disabling, only the Camera component is
        /// turned off and the follow script stays enabled.
        /// </summary>
        [EditorButton]
        public void CameraTrailerToggle()
        {
            GetManagersRefs();
            bool camActive = trailerCamera.GetComponent<Camera>().enabled;
            bool newState = !camActive;

            if (newState)
            {
                trailerCamera.target = managersRefs.localPlayer.snakeHeadModule.transform;
                trailerCamera.offset = CameraFollowCyborg.instance.offset;
                trailerCamera.transform.position = CameraFollowCyborg.instance.transform.position;
                trailerCamera.enabled = true;
                trailerCamera.GetComponent<Camera>().enabled = true;
                mainCamera.enabled = false;
            }
            else
            {
                trailerCamera.GetComponent<Camera>().enabled = false;
                mainCamera.enabled = true;
            }

            Debug.LogFormat("Trailer camera active ={0}", newState);
        }

        /// <summary>
        /// Moves the trailer camera one unit back along its local z axis; zoom in moves it one unit
        /// forward.
        /// </summary>
        [EditorButton]
        public void CameraTrailerZoomOut()
        {
            trailerCamera.TranslateInLocalSpace(0, 0, -1);
        }

        [EditorButton]
        public void CameraTrailerZoomIn()
        {
            trailerCamera.TranslateInLocalSpace(0, 0, 1);
        }


        [EditorButton]
        public void ArrowToggle()
        {
            ArrowToggleSpecific();
        }

        /// <summary>
        /// Flips the local player's arrow. With forceDisable it is flipped and then set inactive,
        /// so a forced call always ends hidden.
        /// </summary>
        public void ArrowToggleSpecific(bool forceDisable = false)
        {
            GetManagersRefs();


            GameObject go = managersRefs.localPlayer.snakeArrowController.arrowBody.gameObject;
            bool current = go.activeSelf;
            go.SetActive(!current);

            if (forceDisable)
                go.SetActive(false);
        }



        /// <summary>
        /// Each ground-skin button activates its ground skin and then asks every snake's timeline
        /// module to reapply a snake skin. This variant uses the Try form of the default skin.
        /// </summary>
        [EditorButton]
        public void GroundSkin_greyPoly()
        {
            GetManagersRefs();
            managersRefs.groundSkinsModule.ActivateSkin(managersRefs.groundSkinsModule.polyGrey);

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                refsCore.timelineModule.TryApplySkinDefault();
            }
        }

        [EditorButton]
        public void GroundSkin_greyStriped()
        {
            GetManagersRefs();
            managersRefs.groundSkinsModule.ActivateSkin(managersRefs.groundSkinsModule.stripedGrey);

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                refsCore.timelineModule.TryApplySkinDefault();
            }
        }

        /// <summary>
        /// Flips the flag that turns off the random ground-skin system; the log prints the new
        /// value.
        /// </summary>
        [EditorButton]
        public void GroundSkinsRandomToggle()
        {
            bool current = ManagersRefs.instance.groundSkinsManager.disableRandomSkinSystem;
            ManagersRefs.instance.groundSkinsManager.disableRandomSkinSystem = !current;

            Debug.LogFormat("Ground random system = {0}", !current);
        }

        [EditorButton]
        public void GroundSkin_GreenFlat()
        {
            GetManagersRefs();
            managersRefs.groundSkinsModule.ActivateSkin(managersRefs.groundSkinsModule.greenFlat);

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                // The green flat ground uses the dedicated green-ground snake skin instead of a
                // default one.
                refsCore.timelineModule.ApplySkinGreenGround();
            }
        }

        [EditorButton]
        public void GroundSkin_InkscapeGrey()
        {
            GetManagersRefs();
            managersRefs.groundSkinsModule.ActivateSkin(managersRefs.groundSkinsModule.inkScapeGrey);

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                refsCore.timelineModule.TryApplySkinDefault();
            }
        }

        [EditorButton]
        public void GroundSkin_InkscapeGreyLighter1()
        {
            GetManagersRefs();
            managersRefs.groundSkinsModule.ActivateSkin(managersRefs.groundSkinsModule.inkScapeGreyLighert1);

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                refsCore.timelineModule.TryApplySkinDefault();
            }
        }

        [EditorButton]
        public void GroundSkin_OldBlack()
        {
            GetManagersRefs();
            managersRefs.groundSkinsModule.ActivateSkin(managersRefs.groundSkinsModule.oldBlack);

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                // Old black and green angled call ApplySkinDefault rather than the Try variant
                // used by the grey skins.
                refsCore.timelineModule.ApplySkinDefault();
            }
        }



        [EditorButton]
        public void GroundSkin_GreenAngled()
        {
            GetManagersRefs();
            managersRefs.groundSkinsModule.ActivateSkin(managersRefs.groundSkinsModule.greenAngled);

            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            foreach (GameObject go in snakes)
            {
                SnakeRefsCore refsCore = go.GetComponent<SnakeRefsCore>();

                refsCore.timelineModule.ApplySkinDefault();
            }
        }

        /// <summary>
        /// Flips cursor visibility and stores the result in hideCursor, so the field keeps matching
        /// what is on screen.
        /// </summary>
        [EditorButton]
        public void MouseShowToggle()
        {
            Cursor.visible = !Cursor.visible;
            hideCursor = !Cursor.visible;
            Debug.LogFormat("cursor visible = {0}", Cursor.visible);
        }

        /// <summary>
        /// Flips the crown-system disable flag. In either direction, it then hides the last active
        /// crown object if there is one.
        /// </summary>
        [EditorButton]
        public void ToggleCrown()
        {
            bool current = ManagersRefs.instance.scoreBoardManagerSnakeIO.disableCrownSystem;
            ManagersRefs.instance.scoreBoardManagerSnakeIO.disableCrownSystem = !current;

            if (Assets.com.cyborgAssets.ioGames.crown.CrownModuleCyborg.lastActiveInstance != null)
                Assets.com.cyborgAssets.ioGames.crown.CrownModuleCyborg.lastActiveInstance.gameObject.SetActive(false);

            Debug.LogFormat("Crown disabled = {0}", !current);
        }

        /// <summary>
        /// Every water object takes the inverse of the first one's active state; the array must be
        /// non-empty.
        /// </summary>
        [EditorButton]
        public void WaterToggle()
        {
            GameObject[] waterGos = EnvironmentRefs.instance.waterGOs;
            bool current = waterGos[0].activeSelf;
            for (int i = 0; i < waterGos.Length; i++)
            {
                waterGos[i].SetActive(!current);
            }
        }



        /// <summary>
        /// Returns every active Player-tagged GameObject, the local player and AI snakes alike, or
        /// an empty array when there are none.
        /// </summary>
        public GameObject[] GetAllSnakes()
        {
            GameObject[] snakes = GameObject.FindGameObjectsWithTag("Player");
            return snakes;
        }

        /// <summary>
        /// Re-reads the singleton on each call, so the actions work from the Inspector even before
        /// Start has run.
        /// </summary>
        void GetManagersRefs()
        {
            managersRefs = ManagersRefs.instance;
        }
    }
}
