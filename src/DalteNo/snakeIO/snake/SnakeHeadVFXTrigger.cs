/*
 * Keeps a trigger volume on the snake's head and asks the head VFX to open when something enters
 * it.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeHeadVFXTrigger

    public class SnakeHeadVFXTrigger : MonoBehaviour
    {
        public SnakeRefsCore snakeRefsCore;

        #region Unity Callbacks

        /// <summary>
        /// LateUpdate runs after every Update, so the trigger follows the head's final position for
        /// the frame. Nothing moves while the head module is null.
        /// </summary>
        private void LateUpdate()
        {
            if (snakeRefsCore.snakeHeadModule == null)
            {
                return;
            }

            this.transform.position = snakeRefsCore.snakeHeadModule.transform.position;
        }

        private void OnTriggerEnter(Collider other)
        {

            Debug.Log("************** opening head");

            if (snakeRefsCore.snakeHeadModule == null) return;

            snakeRefsCore.snakeHeadVFX.OpenSnakeHead(other);
        }


        #endregion


    }

    #endregion
}
