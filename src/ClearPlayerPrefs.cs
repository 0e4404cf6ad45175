/*
 * Deletes every stored PlayerPrefs key and value when Clear is called.
 */
using UnityEngine;

public class ClearPlayerPrefs : MonoBehaviour
{
    public void Clear()
    {
        PlayerPrefs.DeleteAll();
    }
}
