/*
 * Component that only holds a reference to its snake's SnakeRefsCore.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snake
{
public class SnakeHeadBackCollider : MonoBehaviour
{
    public SnakeRefsCore snakeRefsCore;
}
}
