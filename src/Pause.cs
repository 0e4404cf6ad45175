using UnityEngine;

/// <summary>
/// The pause menu. A ToggleKey shows and hides it; while it shows, time stands still and looping
/// sounds stop.
/// </summary>
public class Pause : MonoBehaviour
{
    void OnEnable()
    {
        Time.timeScale = 0f;
        EventManager.Instance.TriggerEvent("Pause");
        Core.Instance.enemiesManager.Pause();
    }

    void OnDisable()
    {
        Time.timeScale = 1f;
        EventManager.Instance.TriggerEvent("UnPause");
        Core.Instance.enemiesManager.UnPause();
    }
}
