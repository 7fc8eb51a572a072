/*
 * Subscriber-side view of an event handle: it forwards subscribe and unsubscribe calls but cannot
 * raise the event, so code given only the IEvent can listen without invoking.
 */
using System;

namespace BELTETRA.Organizer.Core.Event {
    public class Event<TEventArgs> : IEvent<TEventArgs> where TEventArgs : EventArgs {
        private IEventHandle<TEventArgs> handle;

        public Event(IEventHandle<TEventArgs> handle) {
            this.handle = handle;
        }

        #region IEvent Members

        public string Name { get { return handle.Name; } }

        public ISubscription Subscribe(EventHandler<TEventArgs> eventHandler) {
            return handle.AddEventHandler(eventHandler);
        }

        /// <summary>
        /// The handler goes to the front of the list, so it runs before handlers added earlier.
        /// </summary>
        public ISubscription SubscribePriority(EventHandler<TEventArgs> eventHandler) {
            return handle.AddEventHandlerPriority(eventHandler);
        }

        public void Unsubscribe(EventHandler<TEventArgs> eventHandler) {
            handle.RemoveEventHandler(eventHandler);
        }

        #endregion
    }
}
