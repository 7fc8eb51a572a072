namespace _3rdParty
{
	using System;
	using System.Windows.Forms;

    /// <summary>
    /// Extends <see cref="ToolStrip"/> behavior so that a click on the
    /// ToolStrip of an inactive window both activates the window and
    /// reaches the clicked item.
    /// </summary>
    /// <remarks>
    /// <para>
    /// When the default handling of WM_MOUSEACTIVATE answers
    /// MA_ACTIVATEANDEAT, the answer is changed to MA_ACTIVATE so the
    /// mouse message is not discarded.
    /// </para>
    /// </remarks>
    public class ToolStripEx : System.Windows.Forms.ToolStrip
    {
        /// <summary>
        /// Lets the base class decide first, then only adjusts its answer.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);

            // Only the "activate and eat" answer is changed. The answers that do not activate the
            // window are left as they are.
            if (m.Msg == (int)NativeConstants.WM_MOUSEACTIVATE 
                && m.Result == (IntPtr)NativeConstants.MA_ACTIVATEANDEAT)
            {
                // Activating without eating keeps the mouse message, so the first click on an
                // inactive window also reaches the clicked item.
                m.Result = (IntPtr)NativeConstants.MA_ACTIVATE;
            }
        }
    }
}
