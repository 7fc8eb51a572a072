/*
 * Shows messages and yes/no questions through Windows Forms message boxes, with an optional owner
 * window. Info messages use the default box, warnings use the exclamation icon and errors use the
 * hand icon. The AskQuestion overloads without an icon use the question icon, and every
 * AskQuestion overload returns true only when the user picks Yes.
 */
using System.Windows.Forms;

namespace BELTETRA.Organizer.Core
{
	public class MessageboxMessageService : IMessageService
	{
		#region IMessageService implementation

		public void ShowInfoMessage (string caption, string message)
		{
			// MessageBox.Show takes the text before the caption, which is the reverse of this
			// method's parameter order; the other calls in this class follow the same swap.
			MessageBox.Show (message, caption);
		}

		public void ShowInfoMessage (IWin32Window parentWindow, string caption, string message)
		{
			MessageBox.Show (parentWindow, message, caption);
		}

		public void ShowWarningMessage (string caption, string message)
		{
			MessageBox.Show (message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		public void ShowWarningMessage (IWin32Window parentWindow, string caption, string message)
		{
			MessageBox.Show (parentWindow, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}

		public void ShowErrorMessage (string caption, string message)
		{
			MessageBox.Show (message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		public void ShowErrorMessage (IWin32Window parentWindow, string caption, string message)
		{
			MessageBox.Show (parentWindow, message, caption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
		}

		public bool AskQuestion (string caption, string question)
		{
			return AskQuestion (caption, question, MessageBoxIcon.Question);
		}

		public bool AskQuestion (string caption, string question, MessageBoxIcon icon)
		{
			// Any answer other than Yes gives false.
			return DialogResult.Yes == MessageBox.Show (question, caption, MessageBoxButtons.YesNo, icon);
		}

		public bool AskQuestion (IWin32Window parentWindow, string caption, string question)
		{
			return AskQuestion (parentWindow, caption, question, MessageBoxIcon.Question);
		}

		public bool AskQuestion (IWin32Window parentWindow, string caption, string question, MessageBoxIcon icon)
		{
			return DialogResult.Yes == MessageBox.Show (parentWindow, question, caption, MessageBoxButtons.YesNo, icon);
		}

		#endregion
	}
}
