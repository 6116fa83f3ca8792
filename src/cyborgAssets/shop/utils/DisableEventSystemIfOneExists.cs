/*
 * Each time it is enabled, gathers every active EventSystem that FindObjectsOfType returns into a
 * local array.
 */
using UnityEngine;
using UnityEngine.EventSystems;


namespace Assets.com.cyborgAssets.shop.utils
{
    public class DisableEventSystemIfOneExists : MonoBehaviour
    {
        public EventSystem eventSystemToDisable;

        void OnEnable()
        {        

            Object[] eventSystems = Object.FindObjectsOfType(typeof(EventSystem));

        }
    }
}
