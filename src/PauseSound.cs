/*
 * Stops this AudioSource on the "Pause" event and restarts it from the beginning on "UnPause",
 * after subscribing to both through EventManager in Start.
 */
using UnityEngine;
using UnityEngine.Events;

[RequireComponent(typeof(AudioSource))]
public class PauseSound : MonoBehaviour {
    AudioSource source;
    void Start() {
        source = GetComponent<AudioSource>();
        EventManager.Instance.StartListening("Pause", new UnityAction(Pause));
        EventManager.Instance.StartListening("UnPause", new UnityAction(UnPause));
    }
    void Pause() {
        if(source.isPlaying)
            source.Stop();
    }
    void UnPause() {
        if(!source.isPlaying)
            source.Play();
    }
}
