/*
 * Handles a snake's death and respawn. DestroySnakeAndRespawnPlayerActions is the entry point.
 * Once its guards pass, it sets isDestroyed and credits the killer. An AI snake is then respawned,
 * either at once or after a paused glow delay when the kill is tweened. A non-AI snake is instead
 * parked far away, its stats are cached, and either the second-chance prompt or the loss screen
 * opens. Respawn ends in MoveSnakeToNewPosition or MoveSnakeOutOfBounds_timeline, which clear
 * isDestroyed, so each death is handled once until the snake is placed again.
 */
using UnityEngine;
using Assets.com.cyborgAssets.camera;
using Assets.com.DalteNo.snakeIO.managers;
using Assets.com.DalteNo.snakeIO.managers.voodoo;
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.cyborgAssets.gui.oneMethod.snakeIO;
using Assets.com.cyborgAssets.score.olScore;
using Assets.com.cyborgAssets.utils.strings;
using I2.Loc;

namespace Assets.com.DalteNo.snakeIO.snake
{
public class SnakeDestroyerModule : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every instance. The first play press only sets it and returns,
    /// while later presses also reposition and unpause the snake.
    /// </summary>
    public static bool playButtonWasPressed;

    public SnakeRefsCore snakeRefsCore;
    public bool testDisableDestroyingPlayer = false;//For testing. Make sure it's false!!!
    /// <summary>
    /// MoveSnakeToNewPosition uses this for both the overlap sphere and the distance to the local
    /// player's head. It is squared before comparing, so 8 becomes 64.
    /// </summary>
    public float nearbyPlayerRadius = 8f;

    /// <summary>
    /// Layers the spawn overlap check looks for; any collider on them within nearbyPlayerRadius
    /// rejects a spawn point.
    /// </summary>
    public LayerMask snakesLayerMask;
    /// <summary>
    /// When true, every AI death takes the delayed glow-and-pause path; otherwise only kills made
    /// by the local player do.
    /// </summary>
    [Tooltip("False means only tweening local player kills")]
    public bool tweenAllKills = false;
    /// <summary>
    /// Set at the start of a handled death and cleared only when the snake is placed again, so
    /// further hits in between return early.
    /// </summary>
    public bool isDestroyed = false;
    public bool losingEnabled = true;//Make sure this is true unless TESTING

    /// <summary>
    /// Buffer for Physics.OverlapSphereNonAlloc; hits beyond its length are dropped, and with zero
    /// length the count is always 0, so the spawn loop never retries.
    /// </summary>
    [NotReorderable]
    public Collider[] colliders;
    [Header("Public for debug")]
    public int beforeDestroyedKillCount;//Used to show GUI count
    public long beforeDestroyedPoints;//Used to show GUI count
    public float beforeDestroyedProgressRatio;//Used to show GUI count

    /// <summary>
    /// While isInvincible is true, DestroySnakeAndRespawnPlayerActions returns before touching
    /// isDestroyed, so hits during the window are ignored entirely.
    /// </summary>
    [Header("Invincible")]
    public bool isInvincible;
    /// <summary>
    /// Timer that clears isInvincible; it is kept so a new MakeInvinsibleFor call or
    /// CancelInvinsible can cancel it.
    /// </summary>
    private Timer invincibleTimer;

    #region singleton

    /// <summary>
    /// Set in Awake, so with several snakes carrying this component it points at whichever one woke
    /// last.
    /// </summary>
    public static SnakeDestroyerModule Instance;

    #endregion

    #region public

    #endregion

    #region private

    /// <summary>
    /// Values computed on a non-AI death are kept in fields because the second-chance callbacks
    /// build the loss screen from them later.
    /// </summary>
    private string killCountString;
    private float progressRatio;
    private string progressString;
    private string playerName;
    private float bestProgressRatio;
    private string bestProgressString;


    #endregion

    #region Tween Kill

    [Header("Tween kill")]
    [TextArea]
    public string note = "Tween Kill needs to be fixed - doced in one note -> snakeIO -> implementation -> tweening kill";

    /// <summary>
    /// Seconds a tweened AI stays paused and glowing before it is cut back and respawned;
    /// isDestroyed stays true for the whole wait.
    /// </summary>
    public float respawnAIAfter = 2.5f;
    private Timer aiRespawnTimer;

    #endregion

    [EditorButton()]
    public void DestroySnakeAndRespawnPlayerActions(bool createEnergy = true, SnakeRefsCore destroyerSnake = null)
    {
        // Guards run in order: disabled losing, invincibility and an already handled death all
        // return without changes, and only after them is isDestroyed set.
        if (!losingEnabled)
        {
            Debug.Log("LOSING IS DISABLED, WONT LOSE");
            return;
        }

        if (isInvincible)
        {
            //No Possibility to progress
            return;
        }

        if (isDestroyed)
        {
            return;
        }

        isDestroyed = true;

        // Returns after isDestroyed is set, so with this switch on the snake stays marked
        // destroyed and ignores later hits until something repositions it.
        if (testDisableDestroyingPlayer)
        {
            return;
        }

        if (destroyerSnake != null)
        {
            destroyerSnake.snakeKillModule.RegisterKill(snakeRefsCore);
        }

        // Example: with tweenAllKills false, a kill by the local player takes the tween path,
        // while a kill by another AI or with no destroyer takes the insta path.
        bool tweenNeedsToRun = tweenAllKills;
        if (destroyerSnake != null && destroyerSnake.IsLocalPlayer())
        {
            tweenNeedsToRun = true;
        }

        if (snakeRefsCore.playerType == PlayerType.AI)
        {
            //AI dies
            if (tweenNeedsToRun)
            {
                //AI dies - Kill Smoothly By Tweening - Also called from outside if tweenAllKills is enabled
                if (createEnergy)
                {
                    snakeRefsCore.snakeSizeModule.CreateEnergy();
                }

                //make snake glow
                snakeRefsCore.snakeVFXModule.KillPulseBodyParts();

                //Pause this snake
                snakeRefsCore.snakeController.PauseSnake();


                // Cancels the previous respawn timer before a new one is registered.
                Timer.Cancel(aiRespawnTimer);
                aiRespawnTimer = Timer.Register(respawnAIAfter, () =>
                {
                    snakeRefsCore.snakeSizeModule.CutAllPartsFrom(snakeRefsCore.snakeSizeModule.respawnSize);
                    snakeRefsCore.snakeSizeModule.ResetSnakeSizeAndAllParamsAndPoints();

                    //reset AI Tweens. Add scale reset as well.
                    snakeRefsCore.snakeVFXModule.ResetTweensAndScale();

                    // Timeline-driven snakes are not placed back in the arena; they are parked far
                    // away and stay paused.
                    if (snakeRefsCore.snakeController.movementType != SnakeController.MovementTypeEnum.Timeline)
                    {
                        MoveSnakeToNewPosition();
                        snakeRefsCore.snakeController.UnPauseSnake();
                    }
                    else
                    {
                        MoveSnakeOutOfBounds_timeline();
                    }
                }, null, false, false, this);
            }
            else
            {
                //AI dies - Insta Kill
                snakeRefsCore.snakeSizeModule.DestroyPlayerAndCreateEnergy(createEnergy);
                //also respawn the AI, after this step: respawning clears isDestroyed, and the snake stays dead for the step's other contacts
                aiRespawnTimer = Timer.Register(0f, () => MoveSnakeToNewPosition(), null, false, false, this);
            }
        }
        else
        {
            //Vibrate Player as it is destroyed - only on local player
            ManagersRefs.instance.vibrationManagerSnakeIO.DestroyedVibrate();

            //Local Player dies
            beforeDestroyedKillCount = snakeRefsCore.ioPlayerData.KillCount;
            beforeDestroyedPoints = snakeRefsCore.ioPlayerData.GetPoints();


            // The ratio comes from the snapshot points rather than the live score, which
            // LostGUIAndActions later resets to zero.
            beforeDestroyedProgressRatio = ManagersRefs.instance.progressAndScoreManager.GetProgressRatioFromPoints(beforeDestroyedPoints);
            // For example, 7 kills give "x7".
            killCountString = "x" + snakeRefsCore.ioPlayerData.KillCount;
            snakeRefsCore.snakeSizeModule.DestroyPlayerAndCreateEnergy(createEnergy, false);

            // The camera is detached first so it does not follow the snake to the parking spot.
            CameraFollowCyborg.instance.target = null;
            CameraFollowCyborg.instance.enabled = false;

            // Parks the dead snake far outside the arena and pauses it until the play button or a
            // second chance moves it back.
            snakeRefsCore.snakeModule.MoveSnakeToImmediate(new Vector3(10000, 10000, 10000));
            snakeRefsCore.snakeController.PauseSnake();



            #region variables

            // Stored in the fields declared above, because the callbacks below read them after
            // this method returns.
            progressRatio = ManagersRefs.instance.progressAndScoreManager.GetProgressRatio();
            progressString = StringFormatterCyborg.GetPercentage_DD_FF(progressRatio);
            playerName = snakeRefsCore.ioPlayerData.playerName;
            bestProgressRatio = ManagersRefs.instance.progressAndScoreManager.GetBestRatio();
            bestProgressString = StringFormatterCyborg.GetPercentage_DD_FF(bestProgressRatio);

            #endregion

            // When a second chance is available, the loss screen is deferred. The GUI's first
            // callback calls showVideo on the current Android activity, and both of the other
            // callbacks end in LostGUIAndActions.
            if (ManagersRefs.instance.secondChanceManager.IsSecondChanceAvailable())
            {
                OMGUI_SnakeIO_SecondChance.instance.ShowGUI(5f, 5f, () => { AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"); AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"); jo.Call("showVideo", "GameWin========"); }, () => TimerRanOutActions(), () => TimerRunOut(), true, true, true);
            }
            else
            {
                Debug.LogFormat("no second chance is available"); 
                LostGUIAndActions(killCountString, progressRatio, progressString, playerName, bestProgressRatio, bestProgressString);
            }

        }

        // Shake and save run only for PlayerType.LocalPlayer, while the branch above handles every
        // non-AI type.
        if (snakeRefsCore.playerType == PlayerType.LocalPlayer)
        {
            CameraFollowCyborg.instance.ShakeCameraLoss();
        }

        if (snakeRefsCore.playerType == PlayerType.LocalPlayer)
        {
            ManagersRefs.instance.saveManagerSnakeIO.SaveAllData();
        }
    }

    private void RewardedAdCallback(bool playerWatchedAdFully)
    {
    }

    /// <summary>
    /// Shows the loss screen and resets the player's size, points and score straight away. The
    /// return to the main menu waits for the tap and then for the interstitial callback.
    /// </summary>
    private void LostGUIAndActions(string killCountString, float progressRatio, string progressString, string playerName, float bestProgressRatio, string bestProgressString)
    {
        Debug.Log("-------------------");
        // Debug.Break pauses the editor when a non-local snake gets here, but the method still
        // runs on.
        if (!snakeRefsCore.IsLocalPlayer())
        {
            Debug.LogError("This SHOULD ONLY BE CALLED FROM LOCAL PLAYER !!!");
            Debug.Break();
        }

        string line1 = ScriptLocalization.UI_Loss_NeverGiveUp;
        string line3 = ScriptLocalization.UI_Loss_TapToRestart;

        // The flag is cleared after being read, so the fixed new-highscore headline shows once per
        // record set in the scene.
        if (OLScoreManager.instance.isNewHighscoreInScene)
        {
            line1 = "新的最高分!";
            OLScoreManager.instance.isNewHighscoreInScene = false;
        }

        OMGUI_SnakeIO_LossScreenTapToRestart.instance.ShowGUI(line1, progressString, line3, progressRatio, () =>
        {
            ManagersRefs.instance.voodooSauceManagerSnakeIO.ShowInterstitial(() =>
            {
                OneMethodGUILevelProgressBar.instance.HideGUI();
                OMGUI_SnakeIO_InGameScoreBoard.instance.HideGUI();
                OMGuiSnakeIOMainMenu.instance.ShowGUI(bestProgressString, playerName, bestProgressRatio, null);
                ManagersRefs.instance.tipsManagerSnakeIO.ShowNextLabel();
                ManagersRefs.instance.menuSnakeManager.ShowMenuSnakeActions();
            });
        }, killCountString);

        // These resets run immediately, not on tap, so the live score is already zero while the
        // loss screen is shown.
        snakeRefsCore.snakeSizeModule.ResetSnakeSizeAndAllParamsAndPoints();

        ManagersRefs.instance.localPlayer.ioPlayerData.SetPoints(0);
        ManagersRefs.instance.progressAndScoreManager.UpdatePlayerScore(0);

        // The reported value is the ratio times 10000; for example, 0.4567 becomes 4567.
        VoodooSauceManagerSnakeIO.OnGameFinished(progressRatio * 10000f);
    }


    /// <summary>
    /// Ground skin, shop skin and camera follow are applied on every press, including the first.
    /// </summary>
    [EditorButton()]
    public void LocalPlayerPlayButtonActions()
    {
        //feature
        snakeRefsCore.managersRefs.groundSkinsManager.LocalPlayerPlayButtonActions();

        //local
        snakeRefsCore.snakeSkinModule.ApplySelectedShopSkin(true);

        //setup camera
        CameraFollowCyborg.instance.target = snakeRefsCore.snakeHeadModule.transform;
        CameraFollowCyborg.instance.enabled = true;

        if (!playButtonWasPressed)
        {
            playButtonWasPressed = true;
            //exit here.
            return;
        }

        // Later presses respawn the snake and reset the per-run second-chance use, so a new run
        // can offer it again.
        MoveSnakeToNewPosition();
        CameraFollowCyborg.instance.ResetOffsetAndReposition();
        snakeRefsCore.snakeController.UnPauseSnake();

        ManagersRefs.instance.secondChanceManager.ResetSecondChanceUsedThisRun();
    }

    /// <summary>
    /// Calling again restarts the window from now. A 2 s call at t=0 followed by another at t=1
    /// keeps the snake invincible until t=3.
    /// </summary>
    public void MakeInvinsibleFor(float duration = 2f)
    {
        isInvincible = true;
        Timer.Cancel(invincibleTimer);
        invincibleTimer = Timer.Register(duration, () => { isInvincible = false; }, null, false, false, this);
    }


    /// <summary>
    /// Clears invincibility at once and cancels the pending timer so it cannot fire later.
    /// </summary>
    [EditorButton()]
    public void CancelInvinsible()
    {
        isInvincible = false;
        Timer.Cancel(invincibleTimer);
    }


    /// <summary>
    /// Keeps the height of a random spawn position but sets x and z to 10000, parking the snake off
    /// the arena, then clears isDestroyed so it can die again.
    /// </summary>
    private void MoveSnakeOutOfBounds_timeline()
    {
        Vector3 randPosFromLine = ManagersRefs.instance.EnergySpawnManager.GetRandomPosition();
        randPosFromLine.x = 10000;
        randPosFromLine.z = 10000;
        snakeRefsCore.snakeModule.MoveSnakeToImmediate(randPosFromLine);
        isDestroyed = false;
    }

    /// <summary>
    /// Draws random spawn points until one has no snake collider within nearbyPlayerRadius, trying
    /// at most positionsChecksCount times. When every attempt fails, the last position drawn is
    /// used.
    /// </summary>
    [EditorButton()]
    public void MoveSnakeToNewPosition(int positionsChecksCount = 100)
    {
        var randPosFromLine = ManagersRefs.instance.EnergySpawnManager.GetRandomPosition();

        float sqrRadius = nearbyPlayerRadius * nearbyPlayerRadius;

        for (int i = 0; i < positionsChecksCount && Physics.OverlapSphereNonAlloc(randPosFromLine, nearbyPlayerRadius, colliders, snakesLayerMask) > 0; i++)
        {
            //Dont move near player only if this is an AI - otherwise execute normal logic
            if (snakeRefsCore.playerType == PlayerType.AI)
            {
                // An AI accepts an occupied point as long as the local head is outside the radius.
                // A head 6 units away gives 36 < 64 and the point is redrawn; at 9 units it gives
                // 81 and the point is kept.
                bool localIsClose = false;
                Transform localTransform = ManagersRefs.instance.localPlayer.transform;
                if ((ManagersRefs.instance.localPlayer.snakeHeadModule.transform.position - randPosFromLine).sqrMagnitude  < sqrRadius)
                {
                    localIsClose = true;
                }

                if (!localIsClose)
                {
                    //Found good AI Position
                    break;
                }
            }

            randPosFromLine = ManagersRefs.instance.EnergySpawnManager.GetRandomPosition();
        }

        snakeRefsCore.snakeModule.MoveSnakeToImmediate(randPosFromLine);
        //prevent mistakes and trying to destory player multiple times in one frame
        ResetLostStatus();
    }

    /// <summary>
    /// Lets DestroySnakeAndRespawnPlayerActions handle the next hit.
    /// </summary>
    public void ResetLostStatus()
    {
        isDestroyed = false;
    }

    public void ShowRewardedVideo()
    {
    }

    /// <summary>
    /// Registers this component as Instance when it wakes.
    /// </summary>
    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Shows a notification, then falls back to the normal loss screen using the values cached at
    /// death.
    /// </summary>
    public void watchVideoFailed()
    {
        OneMethodGUITopNotification.instance.ShowNotificationDefaultDuration(OneMethodGUITopNotification.instance.emptySprite, "Ad was cancelled");
        LostGUIAndActions(killCountString, progressRatio, progressString, playerName, bestProgressRatio, bestProgressString);
        Debug.Log("ManagersRefs.instance.secondChanceManager.RewardedAdWatchedActions()*********=====*********************");
    }

    /// <summary>
    /// Same sequence as the delayed AI respawn: cut to respawn size, reset parameters and tweens,
    /// then respawn or, for a timeline snake, park it.
    /// </summary>
    void WatchedEarlyActions() 
    {
        snakeRefsCore.snakeSizeModule.CutAllPartsFrom(snakeRefsCore.snakeSizeModule.respawnSize);
        snakeRefsCore.snakeSizeModule.ResetSnakeSizeAndAllParamsAndPoints();

        //reset Tweens. Add scale reset as well.
        snakeRefsCore.snakeVFXModule.ResetTweensAndScale();

        if (snakeRefsCore.snakeController.movementType != SnakeController.MovementTypeEnum.Timeline)
        {
            MoveSnakeToNewPosition();
            snakeRefsCore.snakeController.UnPauseSnake();
        }
        else
        {
            MoveSnakeOutOfBounds_timeline();
        }
    }
    /// <summary>
    /// Second-chance callbacks; both show the loss screen from the cached fields.
    /// </summary>
    void TimerRanOutActions()
    { 
        LostGUIAndActions(killCountString, progressRatio, progressString, playerName, bestProgressRatio, bestProgressString);
    }

    void TimerRunOut() 
    { 
        Debug.LogFormat("timer ran out"); LostGUIAndActions(killCountString, progressRatio, progressString, playerName, bestProgressRatio, bestProgressString);
    }

    /// <summary>
    /// Clears invincibility without touching invincibleTimer.
    /// </summary>
    void TimerDone()
    {
        isInvincible = false;
    }

    /// <summary>
    /// Hands the reward over to the second-chance manager.
    /// </summary>
    public void watchVideoSuccess()
    {
        ManagersRefs.instance.secondChanceManager.RewardedAdWatchedActions();
        Debug.Log("ManagersRefs.instance.secondChanceManager.RewardedAdWatchedActions()******************************");
    } 

    /// <summary>
    /// Calls showVideo on the current Android activity through the JNI bridge, then runs
    /// watchVideoSuccess right after that call returns.
    /// </summary>
    void ShowVideoAndRewardActions()
    {
        AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("showVideo", "GameWin========");
        watchVideoSuccess();
    }
}
}
