/*
 * Holds the handler list for one named event and raises it to each handler in list order. Adding,
 * removing and copying the list happen under a lock on the handle. Invoke runs the handlers on a
 * copy, so a handler may subscribe or unsubscribe during a raise without changing who is called in
 * that raise. Subscriptions it hands out remove their handler through its Event view.
 */
using System;
using System.Collections.Generic;

using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core.Exceptions;

namespace BELTETRA.Organizer.Core.Event {
    public class EventHandle<TEventArgs> : IEventHandle<TEventArgs>, IEventHandle where TEventArgs : EventArgs {
        private string name;
        private IList<EventHandler<TEventArgs>> eventHandlers;
        /// <summary>
        /// Null with the two-argument constructor, which makes handler exceptions propagate.
        /// </summary>
        private IExceptionHandler exceptionHandler;
        private IEvent<TEventArgs> eventObj;
        private object sender;

        public EventHandle(string name, object sender) {
            this.name = name;
            eventHandlers = new List<EventHandler<TEventArgs>>();
            eventObj = new Event<TEventArgs>(this);
            this.sender = sender;
        }

        public EventHandle(string name, object sender, IExceptionHandler exceptionHandler)
            : this(name, sender) {
            this.exceptionHandler = exceptionHandler;
        }

        public string Name { get { return name; } }

        public int HandlerCount {
            get { return eventHandlers.Count; }
        }

        public ISubscription AddEventHandler(EventHandler<TEventArgs> eventHandler) {
            lock (this) {
                // Duplicates are allowed; a handler added twice runs twice and needs two removals,
                // since List.Remove drops only the first match.
                eventHandlers.Add(eventHandler);
                return new EventHandlerSubscription<TEventArgs>(Event, eventHandler);
            }
        }

        public ISubscription AddEventHandlerPriority(EventHandler<TEventArgs> eventHandler) {
            lock (this) {
                eventHandlers.Insert(0, eventHandler);
                return new EventHandlerSubscription<TEventArgs>(Event, eventHandler);
            }
        }

        public void RemoveEventHandler(EventHandler<TEventArgs> eventHandler) {
            lock (this) {
                eventHandlers.Remove(eventHandler);
            }
        }

        public IEvent<TEventArgs> Event {
            get {
                return eventObj;
            }
        }

        public void Invoke(TEventArgs eventArgs) {
            Invoke(sender, eventArgs);
        }

        public void Invoke(object sender, TEventArgs eventArgs) {
            IList<EventHandler<TEventArgs>> copy;

            lock (this) {
                // The snapshot is taken under the lock; the handlers run outside it.
                copy = new List<EventHandler<TEventArgs>>(eventHandlers);
            }

            foreach (EventHandler<TEventArgs> handler in copy) {
                try {
                    handler.Invoke(sender, eventArgs);
                }
                catch (Exception ex) {
                    if (exceptionHandler == null) {
                        // Without an exception handler, the first failing handler ends the raise
                        // and later handlers are not called; with one, the exception is handed
                        // over and the loop continues.
                        throw new OrganizerException("Exception in event processing for event '" + name + "'", ex);
                    }
                    exceptionHandler.HandleException(ex);
                }
            }
        }
    }
}
