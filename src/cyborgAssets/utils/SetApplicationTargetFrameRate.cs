/*
 * In Awake, sets the global target frame rate from the Inspector value, which defaults to 60.
 */
using UnityEngine;

namespace Assets.com.cyborgAssets.utils
{
    public class SetApplicationTargetFrameRate : MonoBehaviour
    {
        public int awakeTargetFrameRate = 60;

        void Awake()
        {
            Application.targetFrameRate = awakeTargetFrameRate;
        }
    }
}
