/*
 * Drag action that reacts only when the drag carries a DragDropContainer whose data is a T, then
 * passes the unwrapped T to the matching protected hook. Subclasses override just the hooks they
 * need; each defaults to doing nothing.
 */
using System;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Core.DragDrop {
    public class DragActionBase<T> : IDragAction where T : class {
        public void HandleDragEnter(DragEventArgs e) {
            if (e.Is<T>()) {
                InternalDragEnter(e, e.GetData<T>());
            }
        }
        
        protected virtual void InternalDragEnter(DragEventArgs e, T arg) { }

        public void HandleDragLeave(System.EventArgs e) {
            // A leave event carries no data, so this hook runs for every drag, whatever its
            // payload.
            InternalDragLeave();
        }
        
        protected virtual void InternalDragLeave() { }

        public void HandleDragOver(DragEventArgs e) {
            if (e.Is<T>()) {
                InternalDragOver(e, e.GetData<T>());
            }
        }
        
        protected virtual void InternalDragOver(DragEventArgs e, T arg) { }

        public void HandleDragDrop(DragEventArgs e) {
            if (e.Is<T>()) {
                InternalDragDrop(e, e.GetData<T>());
            }
        }

        protected virtual void InternalDragDrop(DragEventArgs e, T arg) { }
    }
}
