/*
 * Mouse mode that moves one drawable on a canvas while it is being dragged. The constructor
 * remembers the start location, adds an Overlay decoration and brings the element to the front.
 * Move shifts the element by the mouse delta, Cancel restores the start location, and Dispose
 * removes the overlay, so the mode should be disposed however the drag ends.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class DragMode : IMouseMode, IDisposable
    {
        private ICanvas canvas;
        private Point currentMouseLocation;
        private IDrawable drawable;
        private Point originalLocation;

        public DragMode(ICanvas canvas, Point startMouseLocation, IDrawable drawable)
        {
            originalLocation = drawable.Location;
            this.canvas = canvas;
            this.drawable = drawable;
            this.currentMouseLocation = startMouseLocation;

            this.drawable.AddDecoration(new Overlay());
            this.canvas.MoveToFront(drawable);
        }

        public IDrawable Element
        {
            get
            {
                return drawable;
            }
        }

        public void Move(Point point)
        {
            // The movement is relative: from (10,10) to (15,8) translates by (5,-2), then (15,8)
            // becomes the reference.
            drawable.Translate(point.X - currentMouseLocation.X, point.Y - currentMouseLocation.Y);
            currentMouseLocation = point;
        }

        public void ScrollHorizontal(int delta)
        {
            Scroll(delta, 0);
        }

        private void Scroll(int deltaX, int deltaY)
        {
            drawable.Translate(deltaX, deltaY);
            // The tracked mouse point shifts with the scroll so the next Move measures from the
            // scrolled position instead of undoing it.
            currentMouseLocation = new Point(currentMouseLocation.X + deltaX, currentMouseLocation.Y + deltaY);
        }
        
        public void Dispose()
        {
            drawable.RemoveDecorations<Overlay>();
        }

        public void Cancel()
        {
            // Only the position is restored; the overlay stays until Dispose.
            drawable.SetLocation(originalLocation);
        }
    }
}
