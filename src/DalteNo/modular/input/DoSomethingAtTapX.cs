using UnityEngine;
using UnityEngine.Events;

namespace Assets.com.DalteNo.modular.input
{
    /// <summary>
    /// Counts screen taps while enabled; at tap number tapX it raises eventMine and disables
    /// itself until ResetTapCountAndEnable.
    /// </summary>
    public class DoSomethingAtTapX : MonoBehaviour
    {
        public int tapX = 3;
        public UnityEvent eventMine;

        [Header("Public for debug")]
        public int tapCount;

        void Update()
        {
            if (!Input.GetMouseButtonDown(0))
                return;

            tapCount++;
            if (tapCount >= tapX)
            {
                eventMine.Invoke();
                enabled = false;
            }
        }

        public void ResetTapCountAndEnable()
        {
            tapCount = 0;
            enabled = true;
        }
    }
}
