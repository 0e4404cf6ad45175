/*
 * Builds coroutines that run a callback after a delay; the caller must pass the result to
 * StartCoroutine, and the callback may be null.
 */
using System.Collections;
using UnityEngine;
using System;

public class CoroutineTimer
{
    // Single-fire timer (will execute callback after duration seconds)
    public static IEnumerator Start(float duration, Action callback)
    {
        return Start(duration, false, callback);
    }

    // Optionally repeating timer (will execute callback every duration seconds)
    public static IEnumerator Start(float duration, bool repeat, Action callback)
    {
        // With repeat true, this loops until the coroutine is stopped.
        do
        {
            // This uses scaled time, so it never finishes while timeScale is 0.
            yield return new WaitForSeconds(duration);
            if (callback != null)
                callback();
        } while (repeat);
    }
    public static IEnumerator StartRealtime(float time, Action callback)
    {
        // Unscaled real time keeps this running while timeScale pauses the game.
        var start = Time.realtimeSinceStartup;
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }

        if(callback != null)
        {
            callback();
        }
    }

    public static IEnumerator NextFrame(Action callback)
    {
        // Resumes at the end of the current frame, after rendering.
        yield return new WaitForEndOfFrame();
        if (callback != null)
            callback();
    }
}
