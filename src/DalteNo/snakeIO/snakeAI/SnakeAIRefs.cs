/*
 * Empty component with no behaviour; SnakeAIModule only holds a reference to it.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.snakeAI
{
    public class SnakeAIRefs : MonoBehaviour
    {

    }
}
