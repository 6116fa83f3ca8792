/*
 * Reports whether the running player is an Android or iOS build; the editor and desktop platforms
 * return false.
 */
using UnityEngine;


namespace Assets.com.cyborgAssets.utils
{
    public class PlatformInfo : MonoBehaviour
    {
        public static bool IsAndroid_OR_IOS()
        {
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                return true;
            else
                return false;
        }
    }
}
