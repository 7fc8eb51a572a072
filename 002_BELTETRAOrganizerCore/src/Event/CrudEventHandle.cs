/*
 * Groups the create, delete and change event handles of one entity and routes each operation to
 * one of them by EventType. The constructor fills a dictionary with exactly these three handles,
 * and every method looks its handle up there. The plural methods repeat a single-handle call for
 * each type in create, delete, change order. Handles allow both subscribing and raising, while the
 * IEvent properties expose only the subscriber side.
 */
using System;
using System.Collections.Generic;

using static BELTETRA.Core.Check;

namespace BELTETRA.Organizer.Core.Event {
    public class CrudEventHandle<TEventArgs> : ICrudEventHandle<TEventArgs> where TEventArgs : EventArgs {
        /// <summary>
        /// Holds exactly the three handles set in the constructor; nothing adds or removes entries
        /// afterwards.
        /// </summary>
        private IDictionary<EventType, IEventHandle<TEventArgs>> handles;

        public CrudEventHandle(IEventHandle<TEventArgs> createHandle, IEventHandle<TEventArgs> deleteHandle, IEventHandle<TEventArgs> changeHandle) {
            Require.IsNotNull(createHandle, "createHandle");
            Require.IsNotNull(deleteHandle, "deleteHandle");
            Require.IsNotNull(changeHandle, "changeHandle");

            handles = new Dictionary<EventType, IEventHandle<TEventArgs>>();
            handles.Add(EventType.Create, createHandle);
            handles.Add(EventType.Delete, deleteHandle);
            handles.Add(EventType.Change, changeHandle);
        }

        #region IEventHandle

        public IEventHandle<TEventArgs> CreateEventHandle { get { return GetHandle(EventType.Create); } }
        public IEventHandle<TEventArgs> DeleteEventHandle { get { return GetHandle(EventType.Delete); } }
        public IEventHandle<TEventArgs> ChangeEventHandle { get { return GetHandle(EventType.Change); } }

        public IEnumerable<ISubscription> AddEventHandlers(EventHandler<TEventArgs> createEventHandler, EventHandler<TEventArgs> deleteEventHandler, EventHandler<TEventArgs> changeEventHandler) {
            IList<ISubscription> subscriptions = new List<ISubscription>();
            subscriptions.Add(AddEventHandler(EventType.Create, createEventHandler));
            subscriptions.Add(AddEventHandler(EventType.Delete, deleteEventHandler));
            subscriptions.Add(AddEventHandler(EventType.Change, changeEventHandler));
            // The three subscriptions come back in create, delete, change order, so callers can
            // unsubscribe them together.
            return subscriptions;
        }

        public ISubscription AddEventHandler(EventType eventType, EventHandler<TEventArgs> eventHandler) {
            return GetHandle(eventType).AddEventHandler(eventHandler);
        }

        public void RemoveEventHandler(EventType eventType, EventHandler<TEventArgs> eventHandler) {
            GetHandle(eventType).RemoveEventHandler(eventHandler);
        }

        public void RemoveEventHandlers(EventHandler<TEventArgs> createEventHandler, EventHandler<TEventArgs> deleteEventHandler, EventHandler<TEventArgs> changeEventHandler) {
            RemoveEventHandler(EventType.Create, createEventHandler);
            RemoveEventHandler(EventType.Delete, deleteEventHandler);
            RemoveEventHandler(EventType.Change, changeEventHandler);
        }

        #endregion

        #region IEvent

        public IEvent<TEventArgs> CreateEvent { get { return GetEvent(EventType.Create); } }
        public IEvent<TEventArgs> DeleteEvent { get { return GetEvent(EventType.Delete); } }
        public IEvent<TEventArgs> ChangeEvent { get { return GetEvent(EventType.Change); } }

        public IEvent<TEventArgs> GetEvent(EventType eventType) {
            // Same lookup as GetHandle, but returns the handle's Event, which only allows
            // subscribing and unsubscribing.
            return handles[eventType].Event;
        }

        #endregion

        public IEventHandle<TEventArgs> GetHandle(EventType eventType) {
            // Any value other than Create, Delete or Change makes the indexer throw
            // KeyNotFoundException.
            return handles[eventType];
        }

        public void Invoke(EventType eventType, TEventArgs eventArgs) {
            // Raises with the sender stored in the handle; handles made by CrudEventFactory store
            // a null sender.
            GetHandle(eventType).Invoke(eventArgs);
        }

        public void Invoke(EventType eventType, object sender, TEventArgs eventArgs) {
            // The given sender replaces the stored one for this raise only.
            GetHandle(eventType).Invoke(sender, eventArgs);
        }
    }
}
