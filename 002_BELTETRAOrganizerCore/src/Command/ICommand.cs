/*
 * Command contract that runs against a context, raises its events and describes itself.
 */
namespace BELTETRA.Organizer.Core.Command
{
	public interface ICommand
	{
		void Execute(ICommandContext context);
		
		void InvokeEvents();
		string Description { get; }
	}
}
