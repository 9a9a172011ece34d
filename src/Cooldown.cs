using System;
using UnityEngine;

/// <summary>
/// A plain timer with no Unity loop of its own. The owner must call Update every tick.
/// </summary>
public class Cooldown
{
    private float duration;
    private bool autoRestart;
    private Action onElapsed;

    private float timer;
    private bool running;
    private bool elapsed;

    /// <summary>
    /// Create a cooldown
    /// </summary>
    /// <param name="durationSeconds">How long the cooldown lasts</param>
    /// <param name="autoRestart">Restart automatically when elapsed</param>
    /// <param name="onElapsed">Function to call when cooldown elapses</param>
    public Cooldown(float durationSeconds, bool autoRestart = false, Action onElapsed = null)
    {
        duration = durationSeconds;
        this.autoRestart = autoRestart;
        this.onElapsed = onElapsed;
        // A new cooldown starts stopped, so Start or Restart must be called before it counts.
        Reset();
    }

    /// <summary>
    /// Call this from Unity Update
    /// </summary>
    public void Update(float deltaTime)
    {
        // Once elapsed, it stays idle until Start or Restart.
        if (!running || elapsed)
            return;

        timer += deltaTime;

        // Any overshoot is dropped, and a restart counts from 0 again.
        if (timer >= duration)
        {
            elapsed = true;
            running = false;

            onElapsed?.Invoke();

            // The callback runs before the restart, so with autoRestart a Stop inside the callback
            // is overridden.
            if (autoRestart)
                Restart();
        }
    }

    /// <summary>
    /// Start the cooldown manually
    /// </summary>
    public void Start()
    {
        running = true;
        elapsed = false;
        timer = 0f;
    }


    /// <summary>
    /// Restart the cooldown
    /// </summary>
    public void Restart()
    {
        timer = 0f;
        elapsed = false;
        running = true;
    }

    /// <summary>
    /// Stop the cooldown
    /// </summary>
    public void Stop()
    {
        running = false;
    }

    /// <summary>
    /// Reset cooldown completely
    /// </summary>
    public void Reset()
    {
        timer = 0f;
        elapsed = false;
        running = false;
    }

    public bool IsRunning => running;
    public bool IsElapsed => elapsed;

    public float RemainingTime => Math.Max(0f, duration - timer);

    /// <summary>
    /// A zero or negative duration reports as fully done.
    /// </summary>
    public float Normalized => duration <= 0f ? 1f : Math.Min(timer / duration, 1f);
}
