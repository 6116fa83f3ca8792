/*
 * Declares an empty component; attaching it changes nothing at runtime.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers.localization
{
    public class LocalizationManagerSnakerIO : MonoBehaviour
    {
    }
}
