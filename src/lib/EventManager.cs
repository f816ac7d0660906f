using System;
using System.Collections.Generic;
using UnityEngine;

namespace lib
{
    /// <summary>
    /// Hands each dispatched event to the listeners of its type.
    /// </summary>
    public class EventManager
    {
        public static readonly EventManager Instance = new EventManager();

        private readonly Dictionary<Type, Delegate> listeners = new Dictionary<Type, Delegate>();

        public void AddListener<T>(Action<T> listener)
        {
            listeners.TryGetValue(typeof(T), out Delegate current);
            listeners[typeof(T)] = Delegate.Combine(current, listener);
        }

        public void RemoveListener<T>(Action<T> listener)
        {
            if (listeners.TryGetValue(typeof(T), out Delegate current))
            {
                listeners[typeof(T)] = Delegate.Remove(current, listener);
            }
        }

        public void Dispatch<T>(T gameEvent)
        {
            if (listeners.TryGetValue(typeof(T), out Delegate current))
            {
                (current as Action<T>)?.Invoke(gameEvent);
            }
        }
    }

    /// <summary>Asks for a clip to be played.</summary>
    public class SoundClipEvent
    {
        public AudioClip audioClip;
    }

    /// <summary>Turns the next-activity button on or off.</summary>
    public class NextActivityEvent
    {
        public bool isEnabled;
    }
}
