/*
 * Collects subscriptions made through it so they can all be removed with one call. UnsubscribeAll
 * unsubscribes each in the order added and then empties the list, so Count is 0 afterwards.
 */
using System;
using System.Collections.Generic;

namespace BELTETRA.Organizer.Core.Event {
    public class SubscriptionCollection {
        private IList<ISubscription> subscriptions;

        public SubscriptionCollection() {
            subscriptions = new List<ISubscription>();
        }

        public void Subscribe<TEventArgs>(IEvent<TEventArgs> eventObj, EventHandler<TEventArgs> eventHandler) where TEventArgs : EventArgs {
            subscriptions.Add(eventObj.Subscribe(eventHandler));
        }

        public int Count { get { return subscriptions.Count; } }

        public void UnsubscribeAll() {
            foreach (ISubscription subscription in subscriptions) {
                subscription.Unsubscribe();
            }

            subscriptions.Clear();
        }
    }
}
