/*
 * Forwards a Windows Forms control's four drag events (enter, over, leave, drop) to every
 * registered drag action, in the order the actions were added. The constructor subscribes the
 * handlers, Add appends actions, and Dispose detaches the handlers so the control stops calling
 * this controller. Every action receives the same DragEventArgs instance, so when more than one
 * action sets Effect, the last one to run decides.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BELTETRA.Organizer.Core.DragDrop;

namespace BELTETRA.Organizer.Slideshow.DragDrop
{
    public class DragActionController : IDisposable
    {

        private Control control;
        /// <summary>
        /// Iterated in insertion order; there is no duplicate check, so an action added twice
        /// handles each event twice.
        /// </summary>
        private IList<IDragAction> dragActions;

        public DragActionController(Control control)
        {
            this.control = control;
            dragActions = new List<IDragAction>();
            this.control.DragEnter += control_DragEnter;
            this.control.DragDrop += control_DragDrop;
            this.control.DragLeave += control_DragLeave;
            this.control.DragOver += control_DragOver;
        }

        public void Add(IDragAction dragAction)
        {
            dragActions.Add(dragAction);
        }

        void control_DragEnter(object sender, DragEventArgs e)
        {
            foreach (var dragAction in dragActions)
            {
                dragAction.HandleDragEnter(e);
            }
        }

        void control_DragOver(object sender, DragEventArgs e)
        {
            foreach (var dragAction in dragActions)
            {
                dragAction.HandleDragOver(e);
            }
        }

        void control_DragLeave(object sender, EventArgs e)
        {
            foreach (var dragAction in dragActions)
            {
                dragAction.HandleDragLeave(e);
            }
        }

        void control_DragDrop(object sender, DragEventArgs e)
        {
            foreach (var dragAction in dragActions)
            {
                dragAction.HandleDragDrop(e);
            }
        }

        public void Dispose()
        {
            // Dispose detaches the handlers from the control but leaves the action list as it is.
            control.DragEnter -= control_DragEnter;
            control.DragDrop -= control_DragDrop;
            control.DragLeave -= control_DragLeave;
            control.DragOver -= control_DragOver;
        }
    }

}
