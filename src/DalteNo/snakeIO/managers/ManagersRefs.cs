/*
 * Central hub of scene references that managers read from one another, both through serialized
 * fields and the static instance. Awake sets instance when isSimpleSingleton is on. It then fills
 * the Auto fields: the joystick and kill score GUI by tag, the main camera, and every snake found
 * by the Player tag. Components that read instance or these fields depend on this Awake having run
 * first.
 */
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.ioGames.nameGenerators.nameFromList;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.vfx;
using Assets.com.DalteNo.boxHit.vfx;
using Assets.com.DalteNo.modular.input;
using Assets.com.DalteNo.snakeIO.energy;
using Assets.com.DalteNo.snakeIO.groundSkins;
using Assets.com.DalteNo.snakeIO.managers.ABTests;
using Assets.com.DalteNo.snakeIO.managers.ABTests.syncTransforms;
using Assets.com.DalteNo.snakeIO.managers.controlCenter;
using Assets.com.DalteNo.snakeIO.managers.remoteSettingsSnakeIO;
using Assets.com.DalteNo.snakeIO.managers.usedTo;
using Assets.com.DalteNo.snakeIO.managers.voodoo;
using Assets.com.DalteNo.snakeIO.snake;
using Assets.com.DalteNo.snakeIO.snakeSkins;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class ManagersRefs : MonoBehaviour
    {
        /// <summary>
        /// Set only in Awake when isSimpleSingleton is true; if several copies have it set, the
        /// last to wake wins.
        /// </summary>
        public static ManagersRefs instance;

        [Header("Objects")]
        public Transform playfieldBottomLeft;
        public Transform playfieldTopRight;
        public Transform playfieldCenter;
        public GameObject energyPrefab;

        [Header("Refs")]
        public InstantiationManager instantiationManager;
        public VFXManager vFXManager;
        public VFXParticlesManager vFXParticlesManager;
        public TutorialManager tutorialManager;
        public EnergySpawnManager EnergySpawnManager;
        public ProgressAndScoreManagerSnakeIO progressAndScoreManager;
        public SaveManagerSnakeIO saveManagerSnakeIO;
        public GameManagerSnakeIO gameManagerSnakeIO;
        public SnakeSkinsListSO snakeSkinsListSO;
        public EnergySkinGroupsList energySkinGroupsList;
        public DoSomethingAtTapX disableTutorialAtTapX;
        public GameObject tutorialCanvas;
        public NameFromListGeneratorCyborg nameFromListGeneratorCyborg;
        public TipsManagerSnakeIO tipsManagerSnakeIO;
        public GroundSkinsModule groundSkinsModule;
        public GroundSkinsManager groundSkinsManager;
        public ScoreBoardManagerSnakeIO scoreBoardManagerSnakeIO;
        public VibrationManagerSnakeIO vibrationManagerSnakeIO;
        public VoodooSauceManagerSnakeIO voodooSauceManagerSnakeIO;
        public SecondChanceManager secondChanceManager;
        public LongerStartManager longerStartManager;
        public EnergySkinManager energySkinManager;
        public MenuSnakeManager menuSnakeManager;
        public EnergySkinGroupSO defaultEnergySkinGroup;


        [Header("AB Tests")]
        public NewGroundsABTestManager newGroundsABTestManager;
        public ABTest_RemoveNewEnergy_SnakeIO aBTest_RemoveNewEnergy_SnakeIO;
        public ABTest_OldGUI abTest_OldGUI;
        public ABTest_Easier aBtest_Easier;
        public ABTest_SyncTransforms abTest_SyncTransforms;
        public ABTest_OnlyHeadMoves abTest_OnlyHeadMoves;
        public ABTest_RemoveNewAISkins abTest_RemoveNewAISkins;
        public ABTest_FastTurn abTest_FastTurn;

        [Header("Used to")]
        public UsedToManager_PlayerTurnSpeed usedToManager_PlayerTurn;
        public UsedToManager_MultipleEnergySkins usedToModule_multipleEnergySkins;

        [Header("Remote Settings")]
        public RemoteSettings_AddRigidbody remoteSettings_AddRigidbody;
        [Header("Dashbaords")]
        public SnakesDashboardSnakeIO snakesDashboardSnakeIO;
        [Header("Trailer manager")]
        public GameObject[] guiInGame;
        public GameObject fpsGUI;
        [Header("GUI")]
        public OMGuiSnakeIOMainMenu oMGuiSnakeIOMainMenu;
        public ScoreUpManagerSnakerIO scoreUpManagerSnakerIO;
        public ShopItems shopItems;

        /// <summary>
        /// joystick, killScoreUpGUI and mainCamera are overwritten in Awake, snakesList is appended
        /// to, and localPlayer is not set here.
        /// </summary>
        [Header("Auto")]
        public SnakeRefsCore localPlayer;
        public List<SnakeRefsCore> snakesList;
        public Joystick joystick;
        public OneMethodGUIScoreUpCanvas killScoreUpGUI;
        //other
        public Camera mainCamera;
        public bool isSimpleSingleton = true;

        private void Awake()
        {
            Debug.Log("ManagersRefs_Awake===***========");
            if (isSimpleSingleton)
            { instance = this; }

            // FindGameObjectWithTag returns null when no active object has the tag, so a missing
            // Joystick or KillScoreUPGUI object ends Awake with an exception before the snake list
            // is built.
            joystick = GameObject.FindGameObjectWithTag("Joystick").GetComponent<Joystick>();
            killScoreUpGUI = GameObject.FindGameObjectWithTag("KillScoreUPGUI").GetComponent<OneMethodGUIScoreUpCanvas>();
            // Camera.main is the first enabled camera tagged MainCamera, or null if there is none.
            mainCamera = Camera.main;

            // Only active objects are found, so snakes inactive at this moment are left out of
            // snakesList.
            GameObject[] enemyObjects = GameObject.FindGameObjectsWithTag("Player");
            for (int i = 0; i < enemyObjects.Length; i++)
            {
                GameObject enemyGO = enemyObjects[i];
                SnakeRefsCore refs = enemyGO.GetComponent<SnakeRefsCore>();
                // Tagged objects without a SnakeRefsCore are logged and skipped instead of
                // stopping the loop.
                if (refs == null)
                {
                    Debug.LogError("Player has no snake refs core, will continue in for loop");
                    continue;
                }
                // Appends without clearing, so entries already serialized in the list stay
                // alongside the ones found here.
                snakesList.Add(refs);
            }
        }

    }
}
