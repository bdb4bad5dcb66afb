// Stand-in for the Kraken engine's events and timers (not available here); only what src/ calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kraken.Core.Events
{
    public class EventHandle
    {
        public readonly string Name;

        public EventHandle(string name)
        {
            Name = name;
        }
    }

    public static class EventsService
    {
        public enum EventType { ONE_CONTEXT, TWO_CONTEXT }

        private static readonly Dictionary<EventHandle, List<Action<object>>> _Events = new Dictionary<EventHandle, List<Action<object>>>();

        public static void DefineEvent(EventHandle handle, EventType type = EventType.ONE_CONTEXT)
        {
            if (!_Events.ContainsKey(handle))
            {
                _Events[handle] = new List<Action<object>>();
            }
        }

        public static void UnDefineEvent(EventHandle handle)
        {
            _Events.Remove(handle);
        }

        public static bool IsEventRegistered(EventHandle handle)
        {
            return _Events.ContainsKey(handle);
        }

        /// <summary>Hooking an event nobody defined yet defines it.</summary>
        public static void HookEvent(EventHandle handle, Action<object> handler)
        {
            DefineEvent(handle);
            _Events[handle].Add(handler);
        }

        public static void UnHookEvent(EventHandle handle, Action<object> handler)
        {
            if (_Events.TryGetValue(handle, out var handlers))
            {
                handlers.Remove(handler);
            }
        }

        public static void TriggerEvent(EventHandle handle, object data = null)
        {
            if (!_Events.TryGetValue(handle, out var handlers))
            {
                return;
            }
            foreach (var handler in handlers.ToList())
            {
                handler(data);
            }
        }
    }

    /// <summary>Fires its action once, after the given span of game time.</summary>
    public class TimedCallback
    {
        private readonly TimeSpan _Due;
        private Action _Action;
        private bool _Complete;

        public TimedCallback(TimeSpan delay, Action action)
        {
            _Due = Runtime.Now + delay;
            _Action = action;
            Runtime.Timers.Add(this);
        }

        internal void Tick(TimeSpan now)
        {
            if (_Complete || now < _Due)
            {
                return;
            }
            _Complete = true;
            var action = _Action;
            _Action = null;
            action?.Invoke();
        }

        public bool IsComplete()
        {
            return _Complete;
        }

        public void CancelTimer()
        {
            _Complete = true;
            _Action = null;
        }
    }
}

namespace Kraken.Core.Events.Defined
{
    public static class Pal
    {
        public static readonly EventHandle OnCreditChange = new EventHandle("Pal-OnCreditChange");
        public static readonly EventHandle OnAppRate = new EventHandle("Pal-OnAppRate");
    }

    public static class Input
    {
        public static readonly EventHandle MousePressed = new EventHandle("Input-MousePressed");
        public static readonly EventHandle MouseReleased = new EventHandle("Input-MouseReleased");
        public static readonly EventHandle KeyReleased = new EventHandle("Input-KeyReleased");
    }

    public static class IAP
    {
        public static readonly EventHandle PurchaseSucceeded = new EventHandle("IAP-PurchaseSucceeded");
        public static readonly EventHandle PurchaseFailed = new EventHandle("IAP-PurchaseFailed");
    }

    public static class Mobile
    {
        public static readonly EventHandle GravitySensorChange = new EventHandle("Mobile-GravitySensorChange");
    }

    public static class Social
    {
        public static readonly EventHandle AchievementAwarded = new EventHandle("Social-AchievementAwarded");
    }
}
