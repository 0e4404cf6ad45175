// Stand-in for the game's third-party plugin scripts: iOS haptics, Android vibration, encrypted prefs and the particle attractor.
using System;
using UnityEngine;

public class iOSHapticFeedback
{
    public enum iOSFeedbackType
    {
        ImpactLight,
        ImpactMedium,
        ImpactHeavy
    }

    public static readonly iOSHapticFeedback Instance = new iOSHapticFeedback();

    public void Trigger(iOSFeedbackType type)
    {
        Console.Out.WriteLine("haptic " + type);
    }
}

public static class VibrationManager
{
    public static void Vibrate(int milliseconds)
    {
        Console.Out.WriteLine("vibrate " + milliseconds + " ms");
    }
}

// Stores through PlayerPrefs as plain text; nothing is encrypted.
public static class EncryptedPlayerPrefs
{
    public static string GetString(string key, string defaultValue)
    {
        return PlayerPrefs.GetString(key, defaultValue);
    }

    public static int GetInt(string key, int defaultValue)
    {
        return PlayerPrefs.GetInt(key, defaultValue);
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key, value);
    }

    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key, value);
    }
}

public class ParticleAttractor : MonoBehaviour
{
    public Transform _attractorTransform;
}
