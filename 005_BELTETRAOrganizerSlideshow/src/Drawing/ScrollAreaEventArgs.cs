using System;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    /// <summary>
    /// Carries the change of a scroll value: new value less old value.
    /// </summary>
    public class ScrollAreaEventArgs : EventArgs
    {
        public ScrollAreaEventArgs(int delta)
        {
            this.Delta = delta;
        }

        public int Delta { get; private set; }
    }
}
