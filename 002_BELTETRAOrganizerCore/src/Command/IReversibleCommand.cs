/*
 * Command without a result that can be undone against a context and raise undo events.
 */
namespace BELTETRA.Organizer.Core.Command
{
	public interface IReversibleCommand : ICommand
	{
		void Undo(ICommandContext context);
		void InvokeUndoEvents();
	}
}
