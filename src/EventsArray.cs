/*
 * Invokes one UnityEvent, chosen by index, from an inspector-set array.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventsArray : MonoBehaviour
{
    public UnityEvent[] events;
    public void Invoke(int id)
    {
        events[id].Invoke();
    }
}
