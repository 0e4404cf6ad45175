/*
 * Vibrates for a duration in seconds on several back ends at once. These are Rewired motor 0 of
 * player 0 at full strength, VibrationManager in milliseconds (0.3 gives 300), and an iOS haptic
 * that is heavy above half a second and medium otherwise. enabled gates all of it;
 * Handheld.Vibrate runs only when manifestHack is true.
 */
using UnityEngine;
using Rewired;

public static class Vibration 
{
    public static bool enabled = true;
    static bool manifestHack = false;
    public static void Vibrate(float duration)
    {
        if (enabled)
        {
            ReInput.players.GetPlayer(0).SetVibration(0, 1f, duration);
            VibrationManager.Vibrate((int)(duration * 1000));
            iOSHapticFeedback.Instance.Trigger(duration > 0.5f ? iOSHapticFeedback.iOSFeedbackType.ImpactHeavy : iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
            if (manifestHack)
            {
                Handheld.Vibrate();
            }
        }
    }
}
