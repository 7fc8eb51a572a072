/*
 * Result-returning command that can be undone against a context and raise undo events.
 */
namespace BELTETRA.Organizer.Core.Command
{
	public interface IReversibleCommand<TResult> : ICommand<TResult>
	{
		void Undo(ICommandContext context);
		void InvokeUndoEvents();
	}
}
