/*
 * Looks up events by name. Publishers get a typed handle, optionally tied to a sender, and
 * subscribers attach handlers by that name.
 */
using System;

namespace BELTETRA.Organizer.Core.Event
{
	public interface IEventBroker
    {
		/// <summary>
		/// Lets a caller check whether a name has been published before depending on it.
		/// </summary>
		bool IsEventPublished(string eventName);
		
        ISubscription Subscribe<TEventArgs>(string eventName, EventHandler<TEventArgs> eventHandler) where TEventArgs : EventArgs;
        IEventHandle<TEventArgs> Publish<TEventArgs>(string eventName) where TEventArgs : EventArgs;
        IEventHandle<TEventArgs> Publish<TEventArgs>(string eventName, object sender) where TEventArgs : EventArgs;
	}
}
