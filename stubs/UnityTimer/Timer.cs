// Replacement for the UnityTimer package (global class Timer): timers advanced each frame by a hidden
// runner object, on game time or, with useRealTime, on unscaled time; a timer whose owner is destroyed stops.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.StandIn;
using Object = UnityEngine.Object;

public class Timer
{
    const float Epsilon = 1e-5f;
    static readonly List<Timer> timers = new List<Timer>();
    static Runner runner;

    readonly float duration;
    readonly Action onComplete;
    readonly Action<float> onUpdate;
    readonly bool isLooped;
    readonly bool useRealTime;
    readonly MonoBehaviour owner;
    readonly bool hasOwner;
    readonly int createdFrame;
    float elapsed;
    bool isDone;

    public bool isPaused { get; private set; }

    static Timer()
    {
        Engine.ResetHooks += () =>
        {
            timers.Clear();
            runner = null;
        };
    }

    Timer(float duration, Action onComplete, Action<float> onUpdate, bool isLooped, bool useRealTime, MonoBehaviour owner)
    {
        this.duration = duration;
        this.onComplete = onComplete;
        this.onUpdate = onUpdate;
        this.isLooped = isLooped;
        this.useRealTime = useRealTime;
        this.owner = owner;
        hasOwner = !ReferenceEquals(owner, null);
        createdFrame = Time.frameCount;
    }

    public static Timer Register(float duration, Action onComplete, Action<float> onUpdate = null,
        bool isLooped = false, bool useRealTime = false, MonoBehaviour autoDestroyOwner = null)
    {
        if (runner == null)
        {
            var go = new GameObject("[Timers]");
            runner = go.AddComponent<Runner>();
            Object.DontDestroyOnLoad(go);
        }
        var timer = new Timer(duration, onComplete, onUpdate, isLooped, useRealTime, autoDestroyOwner);
        timers.Add(timer);
        return timer;
    }

    public static void Cancel(Timer timer)
    {
        if (timer != null) timer.Cancel();
    }

    public void Cancel()
    {
        isDone = true;
        timers.Remove(this);
    }

    public void Pause() { isPaused = true; }

    public void Resume() { isPaused = false; }

    /// <summary>
    /// The UnityTimer package also offers GetTimeElapsed, GetRatioComplete, isCompleted and
    /// isCancelled, which this stub lacks.
    /// </summary>
    public float GetTimeRemaining() { return Mathf.Max(0f, duration - elapsed); }

    void Step()
    {
        if (isDone || isPaused) return;
        if (hasOwner && owner == null)
        {
            Cancel();
            return;
        }
        elapsed += useRealTime ? Time.unscaledDeltaTime : Time.deltaTime;
        onUpdate?.Invoke(elapsed);
        if (isDone || elapsed < duration - Epsilon) return;
        if (isLooped) elapsed = Mathf.Max(0f, elapsed - duration);
        else Cancel();
        onComplete?.Invoke();
    }

    sealed class Runner : MonoBehaviour
    {
        void Update()
        {
            foreach (Timer t in timers.ToArray()) if (t.createdFrame < Time.frameCount) t.Step();
        }
    }
}
