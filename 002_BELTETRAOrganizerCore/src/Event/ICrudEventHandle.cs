/*
 * Groups three events, one each for creation, deletion and change, behind a single object keyed by
 * EventType. Publishers raise through the handles and subscribers attach through the events. The
 * batch methods take one handler per kind, so a caller can wire up or tear down all three in one
 * call.
 */
using System;
using System.Collections.Generic;

namespace BELTETRA.Organizer.Core.Event
{
	/// <summary>
	/// Selects which of the three events an operation targets.
	/// </summary>
	public enum EventType
	{
		Create,
		Delete,
		Change
	}

	public interface ICrudEventHandle< TEventArgs> where TEventArgs : EventArgs
	{
		//
		// Create Event
		//
		IEventHandle<TEventArgs> CreateEventHandle { get; }


		//
		// Delete Event
		//
		IEventHandle<TEventArgs> DeleteEventHandle { get; }
		

		//
		// Change Event
		//
		IEventHandle<TEventArgs> ChangeEventHandle { get; }


		/// <summary>
		/// Maps an EventType to its handle, so the target event can be chosen at run time rather
		/// than through the fixed properties.
		/// </summary>
		IEventHandle<TEventArgs> GetHandle(EventType eventType);
		
		
		void Invoke(EventType eventType, TEventArgs eventArgs);
		/// <summary>
		/// Overload that passes an explicit sender to the handlers instead of leaving it to the
		/// handle.
		/// </summary>
		void Invoke(EventType eventType, object sender, TEventArgs eventArgs);

		/// <summary>
		/// Attaches to the event chosen by eventType; the returned subscription can later detach
		/// it.
		/// </summary>
		ISubscription AddEventHandler(EventType eventType, EventHandler<TEventArgs> eventHandler);
		
		/// <summary>
		/// Handlers are given in create, delete, change order; the result carries the subscriptions
		/// that were made.
		/// </summary>
		IEnumerable<ISubscription> AddEventHandlers(
			EventHandler<TEventArgs> createEventHandler, 
			EventHandler<TEventArgs> deleteEventHandler, 
			EventHandler<TEventArgs> changeEventHandler);
		
		void RemoveEventHandler(EventType eventType, EventHandler<TEventArgs> eventHandler);

		/// <summary>
		/// Mirror of AddEventHandlers, with the handlers given in the same create, delete, change
		/// order.
		/// </summary>
		void RemoveEventHandlers(
			EventHandler<TEventArgs> createEventHandler, 
			EventHandler<TEventArgs> deleteEventHandler,
			EventHandler<TEventArgs> changeEventHandler);

		//
		// Create Event
		//
		IEvent<TEventArgs> CreateEvent { get; }


		//
		// Delete Event
		//
		IEvent<TEventArgs> DeleteEvent { get; }
		

		//
		// Change Event
		//
		IEvent<TEventArgs> ChangeEvent { get; }
		

		/// <summary>
		/// Subscriber-side counterpart of GetHandle.
		/// </summary>
		IEvent<TEventArgs> GetEvent(EventType eventType);
	}
}
