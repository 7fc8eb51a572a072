/*
 * Keeps one event handle per name so publishers and subscribers meet by a string name. Publish
 * registers a name with its event args type or returns the existing handle for it. Subscribe
 * attaches a handler to an already published name after checking that the args type matches.
 */
using System;
using System.Collections.Generic;

using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core.Exceptions;

namespace BELTETRA.Organizer.Core.Event {
    public class EventBroker : IEventBroker {
        private IDictionary<string, IEventHandle> eventHandles;

        public EventBroker() {
            eventHandles = new Dictionary<string, IEventHandle>();
        }

        public bool IsEventPublished(string eventName) {
            return eventHandles.ContainsKey(eventName);
        }

        public ISubscription Subscribe<TEventArgs>(string eventName, EventHandler<TEventArgs> eventHandler) where TEventArgs : EventArgs {
            // Subscribing before the event is published fails here, so Publish must come first.
            Require.Contains(eventHandles.Keys, eventName);
            Require.IsNotNull(eventHandler, "eventHandler");

            IEventHandle eh = eventHandles[eventName];

            if (!(eh is IEventHandle<TEventArgs>)) {
                throw new OrganizerException("EventArg type does not match.");
            }

            return ((IEventHandle<TEventArgs>)eh).AddEventHandler(eventHandler);
        }

        public IEventHandle<TEventArgs> Publish<TEventArgs>(string eventName) where TEventArgs : EventArgs {
            return Publish<TEventArgs>(eventName, null);
        }

        public IEventHandle<TEventArgs> Publish<TEventArgs>(string eventName, object sender) where TEventArgs : EventArgs {
            Require.IsNotNullOrEmpty(eventName, "eventName");

            if (eventHandles.ContainsKey(eventName)) {
                // The stored handle is an EventHandle<T>, so its first generic argument is the
                // args type it was published with.
                if (!eventHandles[eventName].GetType().GetGenericArguments()[0].Equals(typeof(TEventArgs))) {
                    throw new OrganizerException("This event is already registered with a different event args type");
                }

                // A later Publish with another sender still gets the first handle and its original
                // sender.
                return (IEventHandle<TEventArgs>)eventHandles[eventName];
            }

            EventHandle<TEventArgs> eventHandle = new EventHandle<TEventArgs>(eventName, sender);
            eventHandles.Add(eventName, eventHandle);
            return eventHandle;
        }
    }
}
