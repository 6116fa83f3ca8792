/*
 * Declares a MonoBehaviour with no fields or methods.
 */
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.fun.energyTesting
{
    public class Fun_EnergySkinSwitching : MonoBehaviour
    {

        
    }
}
