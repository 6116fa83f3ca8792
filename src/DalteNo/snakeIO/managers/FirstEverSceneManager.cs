/*
 * Declares a component with no members, so it adds no behavior.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    public class FirstEverSceneManager : MonoBehaviour
    {

    }
}
