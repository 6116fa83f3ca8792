/*
 * Starts a play session. On enable it subscribes to the start-gameplay event and runs the AI skin
 * cohort step. Start then sets the frame rate, runs the used-to and A/B test steps in a fixed
 * order, turns physics auto sync on, hides the banner bar for premium players and may launch
 * gameplay at once. Two public methods route rewarded-video results to the second-chance manager
 * or to the local player's destroyer module.
 */
using Assets.com.cyborgAssets.events;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.DalteNo.snakeIO.energy;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class GameManagerSnakeIO : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        public bool editorImmediateStartGamePlay = true;
        public bool testAutoStartGame = true;
        public int targetFPS = 60;

        private void OnEnable()
        {
            GameEventsCyborg.StartGamePlay += OnStartGamePlay;
            // Before any Start, where each AI snake draws its first skin from the list this sets.
            managersRefs.abTest_RemoveNewAISkins.TryCohortActions();
        }

        private void OnDisable()
        {
            // Unsubscribing here pairs with OnEnable, so re-enabling the component doesn't add the
            // handler twice.
            GameEventsCyborg.StartGamePlay -= OnStartGamePlay;
            //only made active for android builds, to indlucde VIBRATE permisison by unity
            //since even though i get a permission warning from lint build, i still need to add VIBRATE permission
            if (Application.platform == RuntimePlatform.Android &&
                enabled != base.enabled
                )
            {
                Debug.LogError("This shouldn't be called, only included so unity include android vibrate permission");
                Handheld.Vibrate();
            }
        }

        [EditorButton]
        void TestLaunchOnStartGamePlay()
        {
            GameEventsCyborg.LaunchStartGamePlay();
        }

        void OnStartGamePlay()
        {

        }

        [EditorButton]
        public void LaunchStartGamePlay()
        {
            GameEventsCyborg.LaunchStartGamePlay();
        }

        void Start()
        {
            Debug.Log("GameManagerSnakeIO_Start*****************" + this.gameObject.name);
            if (Application.targetFrameRate != targetFPS)
            {
                Application.targetFrameRate = targetFPS;
            }

            managersRefs.usedToManager_PlayerTurn.StartMine();
            managersRefs.usedToModule_multipleEnergySkins.TryUsedTo();
            managersRefs.abTest_OldGUI.TryCohortActions();
            managersRefs.aBtest_Easier.TryCohortActions();
            managersRefs.abTest_OnlyHeadMoves.TryCohortActions();
            managersRefs.abTest_FastTurn.TryCohortActions();

            // This overrides any earlier change to auto sync, including one made by the sync
            // transforms A/B test.
            Physics.autoSyncTransforms = true;

            if (VoodooSauce.IsPremium())
            {
                OMGUI_SnakeIO_BannerAdBlackBar.instance.HideGUI();
            }

            // testAutoStartGame launches on every platform; the editor-only flag is checked only
            // when it is off.
            if (testAutoStartGame)
            {
                GameEventsCyborg.LaunchStartGamePlay();
            }
            else if (Application.isEditor && editorImmediateStartGamePlay)
            {
                GameEventsCyborg.LaunchStartGamePlay();
            }

        }

        public void watchVideoSuccess()
        {
            // Goes through the static instance, whereas the failure path uses the serialized
            // reference.
            ManagersRefs.instance.secondChanceManager.RewardedAdWatchedActions();
            Debug.Log("ManagersRefs.instance.secondChanceManager.RewardedAdWatchedActions()******************************");
        }
        public void watchVideoFailed()
        {
            managersRefs.localPlayer.SnakeDestroyerModule.watchVideoFailed();
        }
    }
}
