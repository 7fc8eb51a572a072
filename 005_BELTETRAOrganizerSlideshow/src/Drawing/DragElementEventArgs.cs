/*
 * Event data carrying the single drawable element that a drag event concerns.
 */
using System;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class DragElementEventArgs : EventArgs
    {

        public DragElementEventArgs(IDrawable element)
        {
            this.Element = element;
        }

        public IDrawable Element { get; private set; }
    }
}
