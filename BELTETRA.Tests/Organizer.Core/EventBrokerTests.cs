/*
 * Exercises the named-event broker and the handles it returns. A name must be published before
 * anyone can subscribe to it, and publishing it again returns the same handle. A name stays bound
 * to the argument type it was first published with. Priority subscribers run first, and the
 * publisher's sender is used unless Invoke is given another. CrudEventFactory publishes a group of
 * events under a prefix, such as Photo.Changed and Photo.Deleted. A throwing subscriber stops the
 * invocation and is wrapped in OrganizerException, unless the handle has an IExceptionHandler that
 * takes the exception and lets later subscribers run.
 */
using System;
using System.Collections.Generic;
using BELTETRA.Core;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Core.Event;
using BELTETRA.Organizer.Core.Exceptions;
using Xunit;

namespace BELTETRA.Tests.OrganizerCore
{
    public class EventBrokerTests
    {
        private class Handler : IExceptionHandler
        {
            public List<Exception> Handled = new List<Exception>();
            public void HandleException(Exception exception) { Handled.Add(exception); }
        }

        [Fact]
        public void PublishesSubscribesAndUnsubscribes()
        {
            var calls = new List<string>();
            IEventBroker broker = new EventBroker();
            // Subscribing to a name that has not been published yet fails the precondition.
            Assert.Throws<PreConditionException>(() => broker.Subscribe<EventArgs>("Opened", (s, e) => { }));
            IEventHandle<EventArgs> opened = broker.Publish<EventArgs>("Opened", "editor");
            Assert.Same(opened, broker.Publish<EventArgs>("Opened"));
            // "Opened" is already bound to EventArgs, so publishing or subscribing it with another
            // argument type throws.
            Assert.Throws<OrganizerException>(() => broker.Publish<UnhandledExceptionEventArgs>("Opened"));
            Assert.Throws<OrganizerException>(() => broker.Subscribe<UnhandledExceptionEventArgs>("Opened", (s, e) => { }));

            ISubscription first = broker.Subscribe<EventArgs>("Opened", (s, e) => calls.Add("first " + s));
            opened.Event.SubscribePriority((s, e) => calls.Add("priority"));
            opened.Invoke(EventArgs.Empty);
            opened.Invoke("other", EventArgs.Empty);
            first.Unsubscribe();
            opened.Invoke(EventArgs.Empty);
            // Trace: the priority handler runs first on each call; the second call's explicit
            // sender replaces "editor"; after Unsubscribe only the priority handler is left.
            Assert.Equal(new[] { "priority", "first editor", "priority", "first other", "priority" }, calls);

            ICrudEventHandle<EventArgs> crud = new CrudEventFactory(broker).Create<EventArgs>("Photo");
            Assert.True(broker.IsEventPublished("Photo.Changed"));
            calls.Clear();
            EventHandler<EventArgs> created = (s, e) => calls.Add("created"), deleted = (s, e) => calls.Add("deleted"), changed = (s, e) => calls.Add("changed");
            crud.AddEventHandlers(created, deleted, changed);
            var subscriptions = new SubscriptionCollection();
            subscriptions.Subscribe(crud.ChangeEvent, (s, e) => calls.Add("collected"));
            // An event published directly by its full name reaches the handlers that the CRUD
            // handle added.
            broker.Publish<EventArgs>("Photo.Deleted").Invoke(EventArgs.Empty);
            crud.Invoke(EventType.Change, EventArgs.Empty);
            crud.RemoveEventHandlers(created, deleted, changed);
            subscriptions.UnsubscribeAll();
            crud.Invoke(EventType.Create, EventArgs.Empty);
            crud.Invoke(EventType.Change, EventArgs.Empty);
            // Only the Deleted and Change invocations reach handlers; after removal and
            // UnsubscribeAll, the later Create and Change calls add nothing.
            Assert.Equal(new[] { "deleted", "changed", "collected" }, calls);
        }

        [Fact]
        public void FailingSubscribersGoToTheExceptionHandler()
        {
            int later = 0;
            var plain = new EventHandle<EventArgs>("Plain", null);
            plain.AddEventHandler((s, e) => { throw new InvalidOperationException("boom"); });
            plain.AddEventHandler((s, e) => later++);
            Assert.IsType<InvalidOperationException>(Assert.Throws<OrganizerException>(() => plain.Invoke(EventArgs.Empty)).InnerException);
            // Without a handler, the first exception is wrapped and the second subscriber never
            // runs, so later stays 0.
            Assert.Equal(0, later);

            var handler = new Handler();
            var handled = new EventHandle<EventArgs>("Handled", null, handler);
            handled.AddEventHandler((s, e) => { throw new InvalidOperationException("boom"); });
            handled.AddEventHandler((s, e) => later++);
            handled.Invoke(EventArgs.Empty);
            Assert.Equal(1, later);
            Assert.Equal("boom", Assert.Single(handler.Handled).Message);
        }
    }
}
