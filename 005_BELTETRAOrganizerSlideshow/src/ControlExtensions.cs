using System;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow
{
    public static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread, synchronously. Called from worker threads.
        /// </summary>
        public static void InvokeIfRequired(this Control control, Action action)
        {
            if (control.InvokeRequired)
                control.Invoke(action);
            else
                action();
        }
    }
}
