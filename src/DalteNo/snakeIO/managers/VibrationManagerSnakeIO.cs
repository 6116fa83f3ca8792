using Assets.com.cyborgAssets.cyborgSettings;
using UnityEngine;

namespace Assets.com.DalteNo.snakeIO.managers
{
    /// <summary>
    /// Vibrates the phone on the local player's events, only while vibration is on in the settings.
    /// </summary>
    public class VibrationManagerSnakeIO : MonoBehaviour
    {
        public void CollectEnergyVibrate()
        {
            TryVibrate();
        }

        public void DestroyedVibrate()
        {
            TryVibrate();
        }

        public void KillVibrate()
        {
            TryVibrate();
        }

        private void TryVibrate()
        {
            if (CyborgSettings.isVibrationOn)
            {
                Handheld.Vibrate();
            }
        }
    }
}
