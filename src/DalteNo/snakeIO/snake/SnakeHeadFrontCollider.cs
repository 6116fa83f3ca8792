/*
 * Tags a head-front collider with its snake, so contacts identify the owner.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeHeadFrontCollider

    public class SnakeHeadFrontCollider : MonoBehaviour
    {
        public SnakeRefsCore snakeRefsCore;
    }

    #endregion
}
