/*
 * Lets an element react to mouse moves, button presses and releases, and the pointer entering or
 * leaving; IMouseMode is a disposable mode driven by point moves and horizontal scroll amounts.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public interface IMouseAware
    {
        void MouseMove(MouseEventArgs mouseEventArgs);

        // pressed the mousebutton
        void MouseDown(MouseEventArgs mouseEventArgs);

        // released the mousebutton
        void MouseUp(MouseEventArgs mouseEventArgs);

        void MouseEnter();
        void MouseLeave();
    }

    public interface IMouseMode : IDisposable
    {
        void Move(Point point);
        void ScrollHorizontal(int delta);
    }
}
