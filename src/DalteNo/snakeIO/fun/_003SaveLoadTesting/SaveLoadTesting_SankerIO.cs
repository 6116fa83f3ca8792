/*
 * Declares a MonoBehaviour with no members, so adding it changes nothing.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.fun._003SaveLoadTesting
{
    public class SaveLoadTesting_SankerIO : MonoBehaviour
    {

    }
}
