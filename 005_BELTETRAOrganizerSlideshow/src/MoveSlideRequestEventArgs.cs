/*
 * Carries the MoveSlideType that a RequestMoveSlide event asks for. The constructor stores it in a
 * settable property.
 */
using System;
using BELTETRA.Organizer.Slideshow.Drawing;
using BELTETRA.Organizer.Core;
using BELTETRA.Organizer.Persistence;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow
{
    public class MoveSlideRequestEventArgs : EventArgs
    {
        public MoveSlideRequestEventArgs(MoveSlideType slideType)
        {
            SlideType = slideType;
        }

        public MoveSlideType SlideType { get; set; }
    }
}
