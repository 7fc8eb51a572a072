/*
 * IDragAction with empty virtual handlers, so subclasses override only the drag events they
 * handle.
 */
using System.Windows.Forms;

namespace BELTETRA.Organizer.Core.DragDrop {
    public class DragActionBase : IDragAction {
        public virtual void HandleDragEnter(DragEventArgs e) { }
        public virtual void HandleDragLeave(System.EventArgs e) { }
        public virtual void HandleDragOver(DragEventArgs e) { }
        public virtual void HandleDragDrop(DragEventArgs e) { }
    }
}
