/*
 * Subscriber-side view of a named event: handlers attach normally or with priority, and can be
 * detached again.
 */
using System;

namespace BELTETRA.Organizer.Core.Event
{
	public interface IEvent<TEventArgs> where TEventArgs : EventArgs
	{
		string Name { get; }
		ISubscription Subscribe(EventHandler<TEventArgs> eventHandler);
		ISubscription SubscribePriority(EventHandler<TEventArgs> eventHandler);
		void Unsubscribe(EventHandler<TEventArgs> eventHandler);
	}
}
