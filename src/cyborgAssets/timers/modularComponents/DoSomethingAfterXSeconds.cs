/*
 * Invokes an Inspector-assigned UnityEvent once, after the delay passed to DoSomethingAfter.
 */
using UnityEngine;
using UnityEngine.Events;


namespace Assets.com.cyborgAssets.timers.modularComponents
{
    public class DoSomethingAfterXSeconds : MonoBehaviour
    {
        public UnityEvent eventMine;

        public void DoSomethingAfter(float waitSeconds)
        {
            // Earlier timers are not cancelled, so two calls register two timers and the event
            // fires twice.
            Timer.Register(waitSeconds, InvokeEvent, null, false, true, this);
        }

        private void InvokeEvent()
        {
            eventMine.Invoke();
        }
    }
}
