/*
 * Command contract whose Execute returns a result, plus event raising and a description.
 */
namespace BELTETRA.Organizer.Core.Command
{
	public interface ICommand<TResult>
	{
		TResult Execute(ICommandContext context);
		
		void InvokeEvents();
		string Description { get; }
	}
}
