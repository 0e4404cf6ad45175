/*
 * Named-event hub: each name maps to a UnityEvent created on the first StartListening for that
 * name. Listeners are added or removed by name, and TriggerEvent invokes every listener under that
 * name. All lookups go through the singleton instance's dictionary, which Awake creates.
 */
using UnityEngine;
using UnityEngine.Events;
using System.Collections.Generic;

public class EventManager : Singleton<EventManager>
{
    #region private members
    private Dictionary<string, UnityEvent> eventDictionary;
    #endregion

    private void Awake()
    {
        if (eventDictionary == null)
        {
            eventDictionary = new Dictionary<string, UnityEvent>();
        }
    }

    public void StartListening(string eventName, UnityAction listener)
    {
        UnityEvent thisEvent = null;
        // A repeated name reuses the existing event, so several listeners share one name.
        if (Singleton<EventManager>.instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.AddListener(listener);
        }
        else
        {
            thisEvent = new UnityEvent();
            thisEvent.AddListener(listener);
            Singleton<EventManager>.instance.eventDictionary.Add(eventName, thisEvent);
        }
    }

    public void StopListening(string eventName, UnityAction listener)
    {
        // Returns without action once the singleton instance is gone.
        if (Singleton<EventManager>.instance == null)
            return;

        UnityEvent thisEvent = null;
        if (Singleton<EventManager>.instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    public void TriggerEvent(string eventName)
    {
        UnityEvent thisEvent = null;
        // A name that was never listened to does nothing.
        if (Singleton<EventManager>.instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}
