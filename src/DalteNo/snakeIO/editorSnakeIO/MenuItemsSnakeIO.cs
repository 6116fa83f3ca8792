/*
 * Declares an empty class in the editor namespace, with no fields or methods.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.editorSnakeIO
{
    public class MenuItemsSnakeIO
    {

    }
}
