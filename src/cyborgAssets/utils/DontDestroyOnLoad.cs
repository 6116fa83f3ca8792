/*
 * Marks this component's GameObject in Awake so that it survives scene loads.
 */
using UnityEngine;

namespace Assets.com.cyborgAssets.utils
{
    public class DontDestroyOnLoad : MonoBehaviour
    {
        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
