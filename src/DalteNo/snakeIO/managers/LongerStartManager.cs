/*
 * Grants the local player a head start worth targetPercentage of the target score. The player is
 * shielded for two seconds while the points are added in steps.
 */
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.DalteNo.snakeIO.snake;
using System;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class LongerStartManager : MonoBehaviour
    {
        public ManagersRefs managersRefs;

        [Header("Editor")]
        [Tooltip("Testing whether moving a player into another player body then making him invincible, make him lose or not ( since unity is single threaded for game code, the player doesn't lose even if you make him invincible after moving him into the other player")]
        [SerializeField]
        SnakeRefsCore secondSnake;

        public float targetPercentage = 10;

        [EditorButton]
        public void StartLongerActoins()
        {
            SnakeRefsCore player = managersRefs.localPlayer;
            // Truncates to a whole score: 10 percent of a 25000 target gives 2500.
            long realScore = (long)((targetPercentage / 100f) * managersRefs.progressAndScoreManager.targetScore);

            // The two-second shield starts before any points are added; the kill count passed is
            // 0.
            player.SnakeDestroyerModule.MakeInvinsibleFor(2f);
            managersRefs.secondChanceManager.AddPointsAndKillsStepByStep(player, realScore, 0);
            OneMethodGUITopNotification.instance.ShowNotificationDefaultDuration(null, "Extra 10% Start ! ");
        }
    }
}
