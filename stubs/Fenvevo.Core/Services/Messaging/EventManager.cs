// Stand-in for the Fenvevo.Core framework's in-process event bus: publish and subscribe by
// event name, every handler called on the firing thread.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Fenvevo.Core.Services.Messaging
{
    public delegate void GlobalEventHandler(object sender, GlobalEventArgs e);

    public class GlobalEventArgs : EventArgs
    {
        private readonly Hashtable properties = new Hashtable();

        public GlobalEventArgs(string eventName)
        {
            EventName = eventName;
        }

        public string EventName { get; private set; }

        public Hashtable GetProperties()
        {
            return properties;
        }
    }

    public class EventManager
    {
        private readonly Dictionary<string, List<GlobalEventHandler>> handlers = new Dictionary<string, List<GlobalEventHandler>>();

        public void AddHandler(string eventName, GlobalEventHandler handler)
        {
            lock (handlers)
            {
                List<GlobalEventHandler> list;
                if (!handlers.TryGetValue(eventName, out list))
                    handlers[eventName] = list = new List<GlobalEventHandler>();
                list.Add(handler);
            }
        }

        public void FireEvent(string eventName, object sender, GlobalEventArgs e)
        {
            GlobalEventHandler[] toCall;
            lock (handlers)
            {
                List<GlobalEventHandler> list;
                if (!handlers.TryGetValue(eventName, out list))
                    return;
                toCall = list.ToArray();
            }
            foreach (GlobalEventHandler handler in toCall)
                handler(sender, e);
        }
    }

    public static class EventManagerFactory
    {
        private static readonly EventManager manager = new EventManager();

        public static EventManager GetEventManager()
        {
            return manager;
        }
    }
}
