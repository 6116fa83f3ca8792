/*
 * Runs a countdown and reports its progress. StartCountdown cancels the previous timer and
 * registers a new one. On each update it reads the time remaining, writes it as MM:SS into the
 * optional label, and passes the elapsed and remaining seconds to the caller's callback. Awake
 * publishes the most recently woken instance as the static singleton. Pause and Resume act on the
 * current timer and do nothing before the first start.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.com.cyborgAssets.timers.modularComponents
{

    public class GameTimer : MonoBehaviour
    {
        public static GameTimer instance;
        public bool isSimpleSingleton = true;//by default, to uncheck for multiple timer instanced

        public Text timerLabel;

        private float _duration;
        private float _remainingTime;

        Timer timer;

        void Awake()//supports single instance of game timer in scene
        {
            instance = this;
        }

        [EditorButton]
        void TestStartTimer()
        {
            float duration = 120;
            StartCountdown(duration, () =>
            {
                Debug.Log("Timer doen");

            }, (float secondsElapsed, float remainingTime) =>
             {
                 Debug.Log(secondsElapsed + "seconds elapsed,   remaining time =    " + remainingTime);
             });

        }

        public void StartCountdown(float duration, Action OnComplete, Action<float, float> OnUpdate)
        {
            _duration = duration;
            // Runs even before the first countdown, when the timer field is still null.
            Timer.Cancel(timer);//cancels the current timer existing

            // Example: for a 120-second countdown, once 30 seconds have elapsed the label shows
            // 01:30.
            timer = Timer.Register(duration, OnComplete, (secondsElapsed) =>
            {
                // The lambda reads the timer field when it runs, and by then the field holds the
                // newly registered timer.
                _remainingTime = timer.GetTimeRemaining();

                // The label is optional; without it, updates still reach the callback.
                if(timerLabel != null)
                    timerLabel.text = Assets.com.cyborgAssets.utils.strings.StringFormatterCyborg.Get_MM_SS_Time(_remainingTime);

                if (OnUpdate != null)
                {
                    OnUpdate(secondsElapsed, _remainingTime);
                }

            }, false, false, this);


            
        }
        
        [EditorButton]
        public void PauseCountdown()
        {
            if(timer != null)
            {
                timer.Pause();
            }
        }

        [EditorButton]
        public void ResumeCountdown()
        {
            if (timer != null)
            {
                timer.Resume();
            }
        }
    }
}
