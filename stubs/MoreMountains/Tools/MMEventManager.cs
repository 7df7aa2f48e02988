// Stand-in for MoreMountains.Tools (MMEventManager and its listener interfaces), not that library.
using System;
using System.Collections.Generic;

namespace MoreMountains.Tools
{
    public interface MMEventListenerBase { }

    public interface MMEventListener<T> : MMEventListenerBase
    {
        void OnMMEvent(T eventType);
    }

    public static class MMEventManager
    {
        static readonly Dictionary<Type, List<MMEventListenerBase>> _subscribersList = new Dictionary<Type, List<MMEventListenerBase>>();

        public static void AddListener<MMEvent>(MMEventListener<MMEvent> listener) where MMEvent : struct
        {
            if (!_subscribersList.TryGetValue(typeof(MMEvent), out var list))
            {
                list = new List<MMEventListenerBase>();
                _subscribersList[typeof(MMEvent)] = list;
            }
            if (!list.Contains(listener)) list.Add(listener);
        }

        public static void RemoveListener<MMEvent>(MMEventListener<MMEvent> listener) where MMEvent : struct
        {
            if (_subscribersList.TryGetValue(typeof(MMEvent), out var list))
            {
                list.Remove(listener);
                if (list.Count == 0) _subscribersList.Remove(typeof(MMEvent));
            }
        }

        // Newest listener first; a listener removed while the event is being delivered is skipped,
        // and one whose object was destroyed (e.g. by Host.Reset, which runs no OnDisable) is dropped.
        public static void TriggerEvent<MMEvent>(MMEvent newEvent) where MMEvent : struct
        {
            if (!_subscribersList.TryGetValue(typeof(MMEvent), out var list)) return;
            var snapshot = list.ToArray();
            for (int i = snapshot.Length - 1; i >= 0; i--)
            {
                if (!list.Contains(snapshot[i])) continue;
                if (snapshot[i] is UnityEngine.Object o && !o) { list.Remove(snapshot[i]); continue; }
                (snapshot[i] as MMEventListener<MMEvent>).OnMMEvent(newEvent);
            }
        }
    }

    public static class EventRegister
    {
        public static void MMEventStartListening<EventType>(this MMEventListener<EventType> caller) where EventType : struct
        {
            MMEventManager.AddListener<EventType>(caller);
        }

        public static void MMEventStopListening<EventType>(this MMEventListener<EventType> caller) where EventType : struct
        {
            MMEventManager.RemoveListener<EventType>(caller);
        }
    }

    public struct MMGameEvent
    {
        public string EventName;

        public MMGameEvent(string newName)
        {
            EventName = newName;
        }

        public static void Trigger(string newName)
        {
            MMEventManager.TriggerEvent(new MMGameEvent(newName));
        }
    }
}
