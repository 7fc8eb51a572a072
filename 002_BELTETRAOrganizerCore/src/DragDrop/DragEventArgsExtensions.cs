/*
 * Helpers that read a DragDropContainer out of WinForms drag event data and give the drag
 * position.
 */
using System.Windows.Forms;

namespace BELTETRA.Organizer.Core.DragDrop {
    public static class DragEventArgsExtensions {
        public static bool Is<T>(this DragEventArgs args) where T : class {
            return args.Data.GetDataPresent(typeof(DragDropContainer)) && ((DragDropContainer)args.Data.GetData(typeof(DragDropContainer))).Is<T>();
        }
        /// <summary>
        /// Expects a container to be present, as Is&lt;T&gt; confirms; without one, the event's
        /// GetData returns null and this call throws.
        /// </summary>
        public static T GetData<T>(this DragEventArgs args) where T : class {
            return ((DragDropContainer)args.Data.GetData(typeof(DragDropContainer))).GetData<T>();
        }
        public static System.Drawing.Point GetLocation(this DragEventArgs args) {
            return new System.Drawing.Point(args.X, args.Y);
        }
    }
}
