using Assets.com.DalteNo.snakeIO.managers;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
    #region SnakeController

    /// <summary>
    /// Drives the snake every frame from its movement type: the virtual joystick, the arrow keys,
    /// the AI brain or the trailer timeline. A paused snake is not driven, and neither is a disabled
    /// controller, nor the joystick's snake before the first Play.
    /// </summary>
    public class SnakeController : MonoBehaviour
    {
        public enum MovementTypeEnum
        {
            virtualJoystick,
            arrows,
            AI,
            Timeline
        }

        #region Fields

        public SnakeRefsCore snakeRefsCore;
        public MovementTypeEnum movementType;

        [Header("Public for debug")]
        public bool isPaused;

        #endregion

        #region Pause

        public void PauseSnake()
        {
            isPaused = true;
        }

        public void UnPauseSnake()
        {
            isPaused = false;
        }

        #endregion

        #region Unity Callbacks

        void Update()
        {
            if (isPaused)
                return;

            switch (movementType)
            {
                case MovementTypeEnum.virtualJoystick:
                    // The player's snake waits in place for the first Play.
                    if (!SnakeDestroyerModule.playButtonWasPressed)
                        break;
                    Vector2 direction = ManagersRefs.instance.joystick.Direction;
                    // A released joystick keeps the current heading.
                    if (direction != Vector2.zero)
                    {
                        snakeRefsCore.snakeModule.MoveLookAtUIDirectionFromCamera(direction, false);
                    }
                    else
                    {
                        snakeRefsCore.snakeModule.MoveForward();
                    }
                    break;

                case MovementTypeEnum.arrows:
                    // With arrow handling on, Move turns the head by the horizontal axis and
                    // ignores the point.
                    Transform head = snakeRefsCore.snakeModule.GetHead();
                    snakeRefsCore.snakeModule.Move(head.position + head.forward, true);
                    break;

                case MovementTypeEnum.AI:
                    snakeRefsCore.snakeAIModule.UpdateMine();
                    break;

                case MovementTypeEnum.Timeline:
                    snakeRefsCore.timelineModule.UpdateMine();
                    break;
            }
        }

        #endregion
    }

    #endregion
}
