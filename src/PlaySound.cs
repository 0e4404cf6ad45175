/*
 * Forwards a named sound to AudioManager's voiced or generic player, for UI or animation events.
 */
using UnityEngine;

public class PlaySound : MonoBehaviour
{
	public void PlayReal(string soundName)
	{
		Singleton<AudioManager>.Instance.PlayReadSound(soundName);
	}

	public void Play(string soundName)
	{
		Singleton<AudioManager>.Instance.PlaySound(soundName);
	}
}
