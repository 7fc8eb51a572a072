/*
 * Creates the three CRUD events for an entity name on the broker. Example: "Tag" publishes
 * "Tag.Created", "Tag.Deleted" and "Tag.Changed". Publish returns the existing handles, so
 * repeated calls for one name share them.
 */
using System;

using static BELTETRA.Core.Check;

namespace BELTETRA.Organizer.Core.Event {
    public class CrudEventFactory {
        private IEventBroker eventBroker;

        public CrudEventFactory(IEventBroker eventBroker) {
            Require.IsNotNull(eventBroker, "eventBroker");
            this.eventBroker = eventBroker;
        }

        public ICrudEventHandle<TEventArgs> Create<TEventArgs>(string name) where TEventArgs : EventArgs {
            return new CrudEventHandle<TEventArgs>(
                eventBroker.Publish<TEventArgs>(name + ".Created"),
                eventBroker.Publish<TEventArgs>(name + ".Deleted"),
                eventBroker.Publish<TEventArgs>(name + ".Changed")
            );
        }
    }
}
