/*
 * Fills its area with a brush, by default translucent white at alpha 150, to cover what lies
 * beneath.
 */
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class Overlay : DrawableBase
    {
        private Brush brush = new SolidBrush(Color.FromArgb(150, Color.White));

        public Overlay()
        {
        }
        
        /// <summary>
        /// The overlay takes over this brush, since Dispose releases it, so callers should not
        /// dispose it themselves.
        /// </summary>
        public Overlay(Brush brush)
        {
            this.brush = brush;
        }

        public Overlay(Point location, Size size) : base(location, size)
        {
        }

        protected override void InternalDraw(Graphics g)
        {
            g.FillRectangle(brush, Area);
        }

        public override void Dispose()
        {
            brush.Dispose();
            base.Dispose();
        }

        protected override IDrawable InternalClone()
        {
            return new Overlay((Brush)brush.Clone());
        }
    }
}
