/*
 * Counts kills for one snake in its ioPlayerData. For the local player's snake only, it shows the
 * count as "x" plus the number on the level progress bar. RegisterKill adds one kill and, for the
 * local player, refreshes the label, shows a kill score-up tinted with the killed snake's skin
 * colour and vibrates. ResetKillCount sets the count to zero. Awake creates the StringBuilder that
 * UpdateGUI needs, and Start draws the initial count.
 */
using Assets.com.cyborgAssets.gui.oneMethod;
using Assets.com.DalteNo.snakeIO.managers;
using System.Text;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeKillModule

    /// <summary>
    /// Killer moduler called on killer snake by destroyed snake, destroyerModule is 
    /// called on destroyed snake by SnakeHeadCollision.cs
    /// </summary>
    public class SnakeKillModule : MonoBehaviour
    {
        #region Fields

        public SnakeRefsCore snakeRefsCore;

        [TextArea]
        public string note = "Killer moduler called on killer snake by destroyed snake, destroyerModule is called on destroyed snake by SnakeHeadCollision.cs";

        [Header("Flashing body")]
        [TextArea]
        public string note1 = "Not fully implemented, will produce errors except for dragon snake, documented in oneNote > snakeIO > all > publishers > before release   , the main issue is that bodyParts don't have reference to the main body material";
        public bool flashPlayerBodyWhite;
        public bool flashAllSnakeBodiesWhite;

        StringBuilder stringBuilder;


        #endregion

        #region Unity Callbacks

        private void Awake()
        {
            stringBuilder = new StringBuilder();
        }

        private void Start()
        {
            if (snakeRefsCore.IsLocalPlayer())
            {
                UpdateGUI();
            }
        }

   
        #endregion

        #region Support methods

        public void RegisterKill(SnakeRefsCore killedSnake)
        {
            // The count goes up for every snake; only the GUI and feedback below depend on being
            // the local player.
            snakeRefsCore.ioPlayerData.KillCount++;

            if (snakeRefsCore.IsLocalPlayer())
            {
                UpdateGUI();

                // A null killed snake still counts, but shows no score-up.
                if (killedSnake != null)
                {
                    Color killedSnakeColor = killedSnake.snakeSkinModule.selectedSkin.color;
                    ManagersRefs.instance.scoreUpManagerSnakerIO.ShowKillScoreup(killedSnakeColor);
                }

                if (flashPlayerBodyWhite)
                {
                    snakeRefsCore.snakeFlashBodyModule.FlashSnakeBodyWhite();
                }

                ManagersRefs.instance.vibrationManagerSnakeIO.KillVibrate();
            }
            else if (flashAllSnakeBodiesWhite)
            {
                // Reached only for snakes other than the local player with
                // flashAllSnakeBodiesWhite set; the local one uses flashPlayerBodyWhite instead.
                snakeRefsCore.snakeFlashBodyModule.FlashSnakeBodyWhite();
            }
        }

        public void ResetKillCount()
        {
            snakeRefsCore.ioPlayerData.KillCount = 0;

            if (snakeRefsCore.IsLocalPlayer())
            {
                UpdateGUI();
            }
        }

        /// <summary>
        /// Happens on destroy or on register kill, 
        /// kill count, like snake life chances, is reset on complete game over
        /// </summary>
        public void UpdateGUI()
        {
            // Clearing Length first lets Capacity drop to 0 without going below the length, which
            // would throw.
            stringBuilder.Length = 0;
            stringBuilder.Capacity = 0;

            int _tempKillCount = snakeRefsCore.ioPlayerData.KillCount;

            // A count of 3 produces "x3".
            stringBuilder.Append("x" + _tempKillCount);

            OneMethodGUILevelProgressBar.instance.UpdateKillCount(stringBuilder.ToString());
        }




        #endregion




    }

    #endregion
}
