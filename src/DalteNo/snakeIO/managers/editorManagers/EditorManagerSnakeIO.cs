/*
 * Declares a component with no members, so it adds no behavior.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.editorManagers
{
    public class EditorManagerSnakeIO : MonoBehaviour
    {
        

    }
}
