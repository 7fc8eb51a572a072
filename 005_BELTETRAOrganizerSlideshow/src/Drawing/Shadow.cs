/*
 * Draws a translucent light-gray drop shadow as two strips along the right and bottom of its own
 * bounds, starting offset pixels in from the top and left.
 */
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class Shadow : DrawableBase
    {
        int offset = 6;
        int shadowWidth = 5;
        SolidBrush shadowBrush = new SolidBrush(Color.FromArgb(140, Color.LightGray));

        protected override void InternalDraw(Graphics g)
        {
            // The right strip spans Top+6 to Bottom+6 and the bottom strip spans Left+6 to
            // Right+1, so the two meet at the corner without a gap.
            var shadowRight = new Rectangle(Right + 1, Top + offset, shadowWidth, Height + shadowWidth - offset + 1);
            g.FillRectangle(shadowBrush, shadowRight);
            var shadowBottom = new Rectangle(Left + offset, Bottom + 1, Width - offset + 1, shadowWidth);
            g.FillRectangle(shadowBrush, shadowBottom);
        }

        public override void Dispose()
        {
            base.Dispose();
            shadowBrush.Dispose();
        }

        protected override IDrawable InternalClone()
        {
            // Each clone creates its own brush, so disposing one copy leaves the other's brush
            // usable.
            return new Shadow();
        }
    }
}
