/*
 * Token returned by subscribing that removes its handler again through the event's Unsubscribe;
 * each call removes one occurrence of the handler, if still present.
 */
using System;

using static BELTETRA.Core.Check;

namespace BELTETRA.Organizer.Core.Event {
    public class EventHandlerSubscription<TEventArgs> : ISubscription where TEventArgs : EventArgs {
        private IEvent<TEventArgs> eventObj;
        private EventHandler<TEventArgs> eventHandler;

        public EventHandlerSubscription(IEvent<TEventArgs> eventObj, EventHandler<TEventArgs> eventHandler) {
            this.eventObj = eventObj;
            this.eventHandler = eventHandler;
        }

        public string EventName { get { return eventObj.Name; } }

        public void Unsubscribe() {
            eventObj.Unsubscribe(eventHandler);
        }
    }
}
