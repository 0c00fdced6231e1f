using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Singleton event bus. Each EventName has one UnityEvent, made when its first listener starts
/// listening; listeners take no arguments.
/// </summary>
public class EventManager : MonoBehaviour
{
    public static EventManager instance = null;

    private Dictionary<EventName, UnityEvent> eventDictionary;

    void Awake()
    {
        // The first instance wins; any later copy destroys its own GameObject.
        if (instance == null)
            instance = this;
        else if (instance != this)
            Destroy(gameObject);

        eventDictionary = new Dictionary<EventName, UnityEvent>();

        DontDestroyOnLoad(gameObject);
        DontDestroyOnLoad(instance);
    }

    /// <summary>
    /// Adds the listener to the event, creating the event on its first listener.
    /// </summary>
    public static void StartListening(EventName eventName, UnityAction listener)
    {
        UnityEvent thisEvent;
        if (!instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent = new UnityEvent();
            instance.eventDictionary.Add(eventName, thisEvent);
        }
        thisEvent.AddListener(listener);
    }

    /// <summary>
    /// Removes the listener; an event nobody listened to is left alone.
    /// </summary>
    public static void StopListening(EventName eventName, UnityAction listener)
    {
        UnityEvent thisEvent;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.RemoveListener(listener);
        }
    }

    /// <summary>
    /// Calls every listener of the event; an event without listeners does nothing.
    /// </summary>
    public static void TriggerEvent(EventName eventName)
    {
        UnityEvent thisEvent;
        if (instance.eventDictionary.TryGetValue(eventName, out thisEvent))
        {
            thisEvent.Invoke();
        }
    }
}
