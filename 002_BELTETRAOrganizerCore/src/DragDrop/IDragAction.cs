using System.Windows.Forms;

namespace BELTETRA.Organizer.Core.DragDrop
{
	/// <summary>
	/// The interface for Drag and Drop actions.
	/// On each drag and drop event, the code also invokes a corresponding
	/// IDragAction event.
	/// </summary>
	/// <remarks>
	/// <p>
	/// As a good practice, views and other dumb UI elements shouldn't be 
	/// aware of business logic.  
	/// </p>
	/// <p>
	/// This interface serves a set of data specific actions that will be invoked
	/// as Drag and Drop events occur.
	/// </p>
	/// </remarks>
	public interface IDragAction
	{
		void HandleDragEnter(DragEventArgs e);
		void HandleDragLeave(System.EventArgs e);
		void HandleDragOver(DragEventArgs e);
		void HandleDragDrop(DragEventArgs e);
	}
}
