using UnityEngine;

/// <summary>
/// Saved volume settings; 1 where none is saved.
/// </summary>
public class SettingsModule : MonoBehaviour
{
    public void LoadVolumes()
    {
        AudioManager.Instance.musicAudioSource.volume = PlayerPrefs.GetFloat("MusicVolume", 1f);
        AudioManager.Instance.soundAudioSource.volume = PlayerPrefs.GetFloat("SoundVolume", 1f);
    }
}
