using System;
using BELTETRA.Organizer.Core.Exceptions;

namespace BELTETRA.Organizer.Core.Command
{
	public interface ICommandProcessor
	{
		CommandResult Submit(ICommand command);
		CommandResult<TResult> Submit<TResult>(ICommand<TResult> command);

		CommandResult SubmitWithProgress(IMonitorableCommand command);
		CommandResult<TResult> SubmitWithProgress<TResult>(IMonitorableCommand<TResult> command);
		
		void Clear();
		
		/// <summary>
		/// Determines whether this instance can undo the next command on the undo execution stack.
		/// </summary>
		/// <returns>
		/// 	<c>true</c> if this instance can undo; otherwise, <c>false</c>.
		/// </returns>
		bool CanUndo { get; }
		bool CanRedo { get; }
		
		int UndoCount { get; }

		int RedoCount { get; }

		/// <summary>
		/// Gets the description of the command at the index. The next command that will get executed when <see cref="Undo"/> gets called has index 0.
		/// </summary>
		/// <param name="index">The index of the command.</param>
		/// <returns>The description of the command.</returns>
		string GetDescription(int index);
		string GetUndoDescription();
		string GetRedoDescription();
		
		CommandResult Undo();
		CommandResult Redo();
		
		IExceptionHandler ExceptionHandler { get; set; }

		event EventHandler UndoCountChanged;
	}
}
