using System;
using System.Linq;

namespace BELTETRA.Organizer.Core.Event
{
	public interface IEventHandle
	{
		/// <summary>
		/// This untyped base lets handles for different argument types be stored together.
		/// </summary>
		string Name { get; }
	}

	/// <summary>
	/// This interface is a handle to the event.  It is this part that interacts with publishers.
	/// </summary>
	/// <typeparam name="TEventArgs"></typeparam>
	public interface IEventHandle<TEventArgs> : IEventHandle where TEventArgs : EventArgs
	{
		/// <summary>
		/// Invokes the event, raising notification to all the subscribers with the specified event args.
		/// </summary>
		/// <param name="eventArgs">The event args passed to all the subscribers</param>
		void Invoke(TEventArgs eventArgs);
		
		/// <summary>
		/// The overload without a sender leaves the choice of sender to the implementation.
		/// </summary>
		void Invoke(object sender, TEventArgs eventArgs);
	
		/// <summary>
		/// Adds the event handler to the bottom of the stack of handlers that will get notified when the event occurs.
		/// </summary>
		/// <param name="eventHandler">The event handler to attach to this event.</param>
		ISubscription AddEventHandler(EventHandler<TEventArgs> eventHandler);
		
		/// <summary>
		/// Adds the event handler to the top of the stack of handlers that will get notified when the event occurs.
		/// </summary>
		/// <param name="eventHandler">The event handler to attach to this event.</param>
		ISubscription AddEventHandlerPriority(EventHandler<TEventArgs> eventHandler);
		
		// ReSharper disable UnusedMember.Global
		
		/// <summary>
		/// Gets the number of event handlers that are attached to this event.
		/// </summary>
		int HandlerCount { get; }
		
		/// <summary>
		/// Removes the event handler from this event.
		/// </summary>
		/// <param name="eventHandler">The event handler to remove from this event.</param>
		void RemoveEventHandler(EventHandler<TEventArgs> eventHandler);
		
		// ReSharper restore UnusedMember.Global

		/// <summary>
		/// Gets the event associated with this handle.
		/// </summary>
		IEvent<TEventArgs> Event { get; }
	}
}
