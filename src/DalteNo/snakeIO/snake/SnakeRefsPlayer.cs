/*
 * Holds the controller reference that player-side code reads.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    public class SnakeRefsPlayer : MonoBehaviour
    {

        public SnakeController snakeController;
    }

}
