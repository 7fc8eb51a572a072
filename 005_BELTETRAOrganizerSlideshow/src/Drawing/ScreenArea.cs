/*
 * Outlines the span from AreaX to AreaX + AreaWidth inside its bounds and dims the parts to its
 * left and right with translucent white at alpha 120.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    internal class ScreenArea : DrawableBase
    {
        private Brush screenAreaBrush = new SolidBrush(Color.FromArgb(120, Color.White));

        public int AreaX { get; set; }

        public int AreaWidth { get; set; }

        protected override void InternalDraw(Graphics g)
        {
            Rectangle area = new Rectangle(Left + AreaX, Top, AreaWidth, Height);
            g.DrawRectangle(Pens.Black, area);

            var precedingArea = new Rectangle(Left, Top, AreaX, Height + 1);
            // GDI+ outlines reach one pixel past the given size, so the right fill starts one
            // pixel later and both fills are one taller. With AreaX 50 and AreaWidth 100, the
            // outline spans 50 to 150 and the right fill starts at 151.
            var remainingArea = new Rectangle(Left + AreaX + AreaWidth + 1, Top, Width - AreaX - AreaWidth, Height + 1);

            g.FillRectangle(screenAreaBrush, precedingArea);
            g.FillRectangle(screenAreaBrush, remainingArea);
        }

        public override void Dispose()
        {
            screenAreaBrush.Dispose();
            base.Dispose();
        }

        protected override IDrawable InternalClone()
        {
            return new ScreenArea() { AreaX = AreaX, AreaWidth = AreaWidth };
        }
    }
}
