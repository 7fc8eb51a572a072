/*
 * Keeps the visible part of the current image as a rectangle in image pixels, starting from the
 * whole image set by Initialize. Wheel steps shrink or grow it around its centre, a dragged
 * rectangle narrows it, and a pan offsets it; Area hands it out truncated to whole pixels.
 */
using System;
using System.Drawing;
using Point = System.Drawing.Point;
using Size = System.Drawing.Size;

namespace BELTETRA.Organizer.Slideshow
{
    public class ZoomArea
    {
        /// <summary>
        /// Visible part of the image in image pixels; it stays empty until Initialize, and the
        /// presenter skips drag zooms while it is empty.
        /// </summary>
        private RectangleF area;
        private Size originalImageSize;

        public ZoomArea()
        {
            area = Rectangle.Empty;
        }

        public void Initialize(Size originalImageSize)
        {
            this.originalImageSize = originalImageSize;
            Unzoom();
        }

        public bool IsZoomed
        {
            // Compares sizes only, so a panned area keeps its zoomed state; before Initialize both
            // sizes are empty and this is false.
            get { return this.Area.Size != originalImageSize; }
        }

        public Rectangle Area
        {
            get { return new Rectangle((int)area.X, (int)area.Y, (int)area.Width, (int)area.Height); }
        }

        public void CalcArea(Point startDragLocation, Size screenSize, Size imageSize, Point mouseLocation)
        {
            // Offset of the centred image inside the screen: a 1000x800 screen showing an 800x800
            // image gives (100, 0). The result is relative to the current area, so the area's
            // origin is added, and a rectangle with no width or height is dropped.
            var imageOffSet = new Size((screenSize.Width - imageSize.Width) / 2, (screenSize.Height - imageSize.Height) / 2);
            var result = ImageOperations.ZoomArea(startDragLocation, mouseLocation, this.Area.Size, screenSize, imageOffSet);
            result.X = result.X + this.Area.X;
            result.Y = result.Y + this.Area.Y;

            if (result.Width > 0 && result.Height > 0)
            {
                area = result;
            }
        }

        public void Unzoom()
        {
            area = new Rectangle(0, 0, originalImageSize.Width, originalImageSize.Height);
        }

        private Size GetInflateSize(int delta)
        {
            // Ten percent of the area per 120 units of delta, applied to each side: a 2000x1500
            // area with delta 120 gives 200x150.
            return new Size(
                (int)(area.Width * 0.1f * delta / 120),
                (int)(area.Height * 0.1f * delta / 120));
        }

        public void ZoomOut(int delta)
        {
            var change = GetInflateSize(delta);
            // Inflate grows both sides, so the width rises by twice the change: with original
            // width 2000, area 1800 and delta 120 the change is 180, and since 2160 exceeds 2000
            // the full image is restored.
            if (originalImageSize.Width < area.Width + 2 * change.Width)
            {
                Unzoom();
                return;
            }

            area.Inflate(change);
        }

        public void ZoomIn(Point target, int delta)
        {
            var change = GetInflateSize(-delta);
            // Refuses a step that would leave the width under 100: an area 110 wide with delta 120
            // shrinks by 11 per side, 22 > 10, so nothing changes.
            if (Math.Abs(change.Width) * 2 > area.Width - 100)
            {
                return;
            }

            area.Inflate(change);
        }

        internal void Translate(int deltaX, int deltaY, Size screenSize)
        {
            // Screen deltas are divided by the scale ratio for the area and the screen, so a ratio
            // of 2 turns a 50-pixel drag into a 25-pixel offset; a ratio of zero throws on the
            // decimal division.
            decimal factor = ImageOperations.ProportionalScaleRatio((int)area.Width, (int)area.Height, screenSize.Width, screenSize.Height);
            area.Offset((float)(deltaX / factor), (float)(deltaY / factor));
        }
    }
}
