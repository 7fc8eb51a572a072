/*
 * Token for one handler registration that names its event and can cancel it.
 */
namespace BELTETRA.Organizer.Core.Event
{
	public interface ISubscription
	{
		string EventName { get; }
		void Unsubscribe();
	}
}
