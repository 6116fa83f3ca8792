/*
 * Drives the main menu of the snake game. It fills the menu from saved score and player data and
 * keeps the start-longer button visible only while a rewarded ad is available and a cooldown has
 * passed. It starts gameplay when a start button is pressed. OnEnable resets menu-time state and
 * restarts a looping real-time timer that polls ad availability, and OnDisable cancels that timer.
 * Both start paths end in StartButtonActions, which switches the scene to the gameplay GUI, runs
 * the countdown only on the first press of the run, and raises StartButtonWasPressed. Most
 * collaborators are reached through ManagersRefs.instance and other static instances, which must
 * exist before Start and the button handlers run.
 */
using Assets.com.cyborgAssets.time.timeyTrackerSystem;
using Assets.com.cyborgAssets.score.olScore;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.shop;
using Assets.com.cyborgAssets.utils.strings;
using Assets.com.DalteNo.snakeIO.managers;
using System;
using UnityEngine;
using Assets.com.cyborg3dParty.offscreenIndicator;

namespace Assets.com.DalteNo.snakeIO
{
    public class MainMenuGUISnakeIO : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Awake only when isSimpleSingleton is true; otherwise it keeps whatever value
        /// was set last.
        /// </summary>
        public static MainMenuGUISnakeIO instance;

        /// <summary>
        /// Inspector reference used by StartLongerButtonActions and the tips handlers. Start and
        /// the shop handler go through OMGuiSnakeIOMainMenu.instance instead, which ABTest_OldGUI
        /// may point at a different menu.
        /// </summary>
        public OMGuiSnakeIOMainMenu oMGuiSnakeIOMainMenu;
        public bool isSimpleSingleton = true;
        public GameObject startLongerButton;
        public bool disableLoadingScreenOnEnable = true;
        [Header("Show start longer after")]
        public float START_LONGER_ONLY_SHOW_AFTER_SECONDS = 120;
        public string START_LONGER_AFTER_ID = "StartLonger_PreTime";

        // this is only declared to avoid an error when OMGUISnakeIOMainMenu old GUI is active
        public string AICustomDimension
        {
            // The getter returns a fixed placeholder, not a stored value. Only the setter has an
            // effect, and it raises isCustomDimensionSet.
            get
            {
                return "noGetter";
            }
            set
            {
                isCustomDimensionSet = true;
            }
        }



        /// <summary>
        /// Raised at the end of StartButtonActions, after the gameplay launch calls, so subscribers
        /// see the game already started.
        /// </summary>
        public static event Action StartButtonWasPressed;

        [EditorButton]
        void LaunchStartButtonWasPressed()
        {
            // Without this check, raising the event with no subscribers would throw a
            // NullReferenceException.
            if(StartButtonWasPressed != null)
            {
                StartButtonWasPressed();
            }
        }

        [Header("Depricated but still used")]
        public float countdownDuration;
        /// <summary>
        /// Applied by StartButtonActions at the moment the countdown GUI is shown. True turns the
        /// tutorial canvas off; false re-enables disableTutorialAtTapX.
        /// </summary>
        public bool hideTutorialOnCountdownEnd;



        /// <summary>
        /// Static, so it lasts across menu re-enables for the whole run. It separates the first
        /// start, which has a countdown, from later restarts.
        /// </summary>
        public static bool startWasPressed;

        private Timer timer;

        private bool isCustomDimensionSet;
        /// <summary>
        /// Set at the end of Start. OnEnable reads it to tell the first enable, which Unity runs
        /// before Start, from later ones.
        /// </summary>
        private bool startWasCalled;

        
        /// <summary>
        /// Handle of the 0.5 s looping ad poll, kept so OnEnable and OnDisable can cancel it.
        /// </summary>
        Timer checkRewardedAdAvailableTimer;
        [Header("Public for debug")]
        public bool startLongerEnoughTimePassed = true;

        void Awake()
        {
            Debug.Log("MainMenuGUISnakeIO_Awake");

            // Logs the name of every active root GameObject, to show the scene contents when the
            // menu loads.
            foreach (var item in FindObjectsOfType<GameObject>())
            {
                if(item.transform.parent == null)
                {
                    Debug.Log(item.name + "========MainMenuGUISnakeIO");
                }
            }

            if (isSimpleSingleton)
            {
                instance = this;
            }
        }

        // Use this for initialization
        void Start()
        {
            OneMethodGUILoadingCanvas.instance.HideGUI();

            // Score data is loaded before the best ratio is read below.
            OLScoreManager.instance.LoadAllData(true);

            // One ratio drives both the formatted percentage label and the slider value.
            float currentRatio = ManagersRefs.instance.progressAndScoreManager.GetBestRatio();
            string percentage = StringFormatterCyborg.GetPercentage_DD_FF(currentRatio);
            OMGuiSnakeIOMainMenu.instance.bestProgressValueLabel.text = percentage;
            OMGuiSnakeIOMainMenu.instance.progressSlider.value = currentRatio;

            string playerName = ManagersRefs.instance.localPlayer.ioPlayerData.playerName;
            OMGuiSnakeIOMainMenu.instance.playerNameInputField.text = playerName;

            // Runs one availability check at once, so the button is right before the first 0.5 s
            // poll fires.
            CheckRewardedAdUpdate();

            startWasCalled = true;
        }

        void OnEnable()
        {
            // Every static instance is null-checked here, because the first enable runs before
            // this object's Start and possibly before those singletons are set.
            if(OneMethodGUILoadingCanvas.instance != null)
            {
                OneMethodGUILoadingCanvas.instance.HideGUI();
            }

            if (ManagersRefs.instance != null)
            {
                // Offscreen indicators are turned off for the menu; StartButtonActions turns them
                // back on.
                ManagersRefs.instance.scoreBoardManagerSnakeIO.enableOffscreenIndicator = false;
            }


            if (OffScreenIndicatorCyborg.instance != null)
            {
                OffScreenIndicatorCyborg.instance.Hide();
            }

            // Cancelling first keeps repeated enables from stacking looping timers. The new loop
            // is registered with real time and this component as its owner.
            Timer.Cancel(checkRewardedAdAvailableTimer);   
            checkRewardedAdAvailableTimer = Timer.Register(0.5f, CheckRewardedAdUpdate, null, isLooped: true, useRealTime: true, autoDestroyOwner: this);


            TimeyTracker timeyTracker = TimeyTracker.instance;
            if(timeyTracker != null)
            {
                bool hasTimePassed = timeyTracker.HasTimePassed(START_LONGER_AFTER_ID, START_LONGER_ONLY_SHOW_AFTER_SECONDS);
                if (hasTimePassed)
                {
                    startLongerEnoughTimePassed = true;
                }
                else
                {
                    startLongerEnoughTimePassed = false;
                    Debug.Log("Hiding start longer - not enough time passed");
                }

                timeyTracker.SaveAllData();
            }
            else
            {
                // Without a tracker there is no cooldown, so the button depends only on ad
                // availability.
                startLongerEnoughTimePassed = true;
            }


            // startWasCalled is false on the first enable, so the banner bar is hidden for premium
            // users only when they return to the menu later.
            if (startWasCalled && VoodooSauce.IsPremium() && OMGUI_SnakeIO_BannerAdBlackBar.instance != null)
            {
                OMGUI_SnakeIO_BannerAdBlackBar.instance.HideGUI();
            }
        }

        public void ShowCredits()
        {
            OMGuiCredits.instance.ShowGUI();
        }

        public void ShowVoodooSettingsPanel()
        {
            OMGUI_SnakeIO_VoodooSettingsPanel.instance.ShowGUI();
        }

        void OnDisable()
        {
            // Stops polling while the menu is hidden, and hides the cross-promotion.
            Timer.Cancel(checkRewardedAdAvailableTimer);
            VoodooSauce.HideCrossPromo();
        }

        void CheckRewardedAdUpdate()
        {
            // The loop can fire before ManagersRefs exists; in that case the button keeps its
            // current state.
            if(ManagersRefs.instance == null) return;
            bool isRevardedAvailable = ManagersRefs.instance.voodooSauceManagerSnakeIO.IsRewardedAdAvailable();

            // Both conditions must hold. For example, an ad that is ready while the cooldown is
            // unmet leaves the button off.
            if(isRevardedAvailable && startLongerEnoughTimePassed)
            {
                startLongerButton.SetActive(true);
            }
            else
            {
                startLongerButton.SetActive(false);
            }
        }

        public void StartButtonActions()
        {
            // player played the game
            Debug.Log("MainMenuGUISnakeIO_StartButtonActions=========");
            // Re-enables the offscreen indicators that OnEnable turned off for the menu.
            ManagersRefs.instance.scoreBoardManagerSnakeIO.enableOffscreenIndicator = true;

            // The tap counter is reset and the tutorial shown on every start, before the countdown
            // branch may hide it again.
            ManagersRefs.instance.disableTutorialAtTapX.ResetTapCountAndEnable();
            ManagersRefs.instance.tutorialCanvas.gameObject.SetActive(true);

            OneMethodGUILevelProgressBar.instance.ShowGUI();

            OMGUI_SnakeIO_InGameScoreBoard.instance.ShowGUI();
            // hide menu 3dBackground
            ManagersRefs.instance.menuSnakeManager.HideMenuSnakeActions();

            var localPlayer = ManagersRefs.instance.localPlayer;

            #region  countdown
            // The countdown appears only on the run's first press (static flag). Later presses
            // skip it, and both branches make the same two gameplay calls.
            if (!startWasPressed)
            {
                // Tap-to-dismiss is off while the countdown shows. The branch below turns it back
                // on only when the tutorial stays visible.
                ManagersRefs.instance.disableTutorialAtTapX.enabled = false;
                OMGUI_SnakeIO_Countdown.instance.ShowGUI(countdownDuration, "Ready?");
                Timer.Cancel(timer);
                if (hideTutorialOnCountdownEnd)
                {
                    ManagersRefs.instance.tutorialCanvas.gameObject.SetActive(false);
                }
                else
                {
                    ManagersRefs.instance.disableTutorialAtTapX.enabled = true;
                }

                localPlayer.SnakeDestroyerModule.LocalPlayerPlayButtonActions();
                ManagersRefs.instance.gameManagerSnakeIO.LaunchStartGamePlay();
            }
            else
            {
                localPlayer.SnakeDestroyerModule.LocalPlayerPlayButtonActions();
                ManagersRefs.instance.gameManagerSnakeIO.LaunchStartGamePlay();
            }
            #endregion
            // Set after both branches, so the very first call still takes the countdown branch.
            startWasPressed = true;

            LaunchStartButtonWasPressed();

            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            jc.GetStatic<AndroidJavaObject>("currentActivity").Call("close_unity");
        }

        [EditorButton]
        public void StartLongerButtonActions()
        {
            // The menu is hidden first, so it is gone while the ad plays.
            oMGuiSnakeIOMainMenu.HideGUI();
            ManagersRefs managersRefs = ManagersRefs.instance;

            // Availability is checked again because it can change between the 0.5 s polls that
            // showed the button.
            if (managersRefs.voodooSauceManagerSnakeIO.IsRewardedAdAvailable())
            {
                managersRefs.voodooSauceManagerSnakeIO.ShowRewardedVideo((playerFinishedTheAd) =>
                {
                    // Only a finished ad grants the longer start, applied after the normal start
                    // actions. A cancelled ad still starts the game normally and shows a
                    // notification.
                    if (playerFinishedTheAd)
                    {
                        StartButtonActions();
                        managersRefs.longerStartManager.StartLongerActoins();
                    }
                    else
                    {
                        OneMethodGUITopNotification.instance.ShowNotificationDefaultDuration(OneMethodGUITopNotification.instance.emptySprite, "Ad was cancelled ");
                        StartButtonActions();
                    }
                });
            }
            else
            {
                // With no ad available the game starts plainly, with no longer-start bonus.
                StartButtonActions();
            }
        }

        public void ShowShopButtonActions()
        {
            OMGuiSnakeIOMainMenu.instance.HideGUI();
            ManagersRefs.instance.menuSnakeManager.ShopActions();
            ManagersRefs.instance.shopItems.HideShopButtonNotification();
            // The callback handed to the shop GUI brings back the menu and the menu snake.
            OMGUI_ShopItems.instance.ShowGUI(() =>
            {
                OMGuiSnakeIOMainMenu.instance.ShowGUI();
                ManagersRefs.instance.menuSnakeManager.ShowMenuSnakeActions();
            });
        }

        #region input fields
        public void SetPlayerName(string newName)
        {
            // Only updates the in-memory player data; nothing here saves it.
            ManagersRefs.instance.localPlayer.ioPlayerData.playerName = newName;
        }

        #endregion
        #region event handle - used to show tips, only when achievement gui is hidden ( i.e. the game is available )
        public void OnShowedAchievementGUI()
        {
            // Tips are hidden while the achievement GUI is up and shown again when it hides, on
            // the inspector menu reference.
            oMGuiSnakeIOMainMenu.tipsLabel.gameObject.SetActive(false);
        }

        public void OnHidedAchievementGUI()
        {
            oMGuiSnakeIOMainMenu.tipsLabel.gameObject.SetActive(true);
        }
        #endregion
    }
}
