/*
 * Adds AttachTimer to any MonoBehaviour, forwarding all arguments to Timer.Register and passing
 * the behaviour itself as the final argument.
 */
using UnityEngine;



    public static class TimerExtensions
    {
        public static void AttachTimer(this MonoBehaviour behaviour, float duration, System.Action onComplete, System.Action<float> onUpdate = null,
            bool isLooped = false, bool useRealTime = false)
        {
            Timer.Register(duration, onComplete, onUpdate, isLooped, useRealTime, behaviour);
        }
    }
