/*
 * Shows message-box style dialogs for information, warnings, errors and questions. Every method
 * has an overload that takes an IWin32Window as the owning window.
 */
using System.Windows.Forms;

namespace BELTETRA.Organizer.Core
{
	/// <summary>
	/// Interface provides a service that shows message box like dialogs.
	/// </summary>
	public interface IMessageService
	{
		/// <summary>
		/// Overloads without a window leave the choice of owner to the implementation.
		/// </summary>
		void ShowInfoMessage(string caption, string message);
		void ShowInfoMessage(IWin32Window parentWindow, string caption, string message);
		void ShowWarningMessage(string caption, string message);
		void ShowWarningMessage(IWin32Window parentWindow, string caption, string message);
		void ShowErrorMessage(string caption, string message);
		void ShowErrorMessage(IWin32Window parentWindow, string caption, string message);
		/// <summary>
		/// Returns the answer as a bool; the overloads that take a MessageBoxIcon let the caller
		/// choose the dialog's icon.
		/// </summary>
		bool AskQuestion(string caption, string question);
		bool AskQuestion(string caption, string question, MessageBoxIcon icon);
		bool AskQuestion(IWin32Window parentWindow, string caption, string question);
		bool AskQuestion(IWin32Window parentWindow, string caption, string question, MessageBoxIcon icon);
	}
}
