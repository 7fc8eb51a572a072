/*
 * Draws a rectangle outline around the area of the drawable it decorates, widened by a padding,
 * and owns the pen it draws with.
 */
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class Border : DrawableBase
    {
        private Pen pen;
        private int padding;

        public Border(Pen pen)
        {
            this.pen = pen;
        }

        public Border(Pen pen, int padding)
            : this(pen)
        {
            this.padding = padding;
        }

        public override Rectangle Area
        {
            get
            {
                var area = base.Area;
                // Inflate grows every side by the amount. With padding 2, a base area of
                // (10,10,100,50) becomes (7,7,106,56).
                area.Inflate(padding + 1, padding + 1);
                return area;
            }
        }

        protected override void InternalDraw(Graphics g)
        {
            g.DrawRectangle(pen, Area);
        }

        public override void Dispose()
        {
            // The border owns its pen. For that reason InternalClone gives the copy a cloned pen
            // instead of sharing this one.
            pen.Dispose();
            base.Dispose();
        }

        protected override IDrawable InternalClone()
        {
            return new Border((Pen)pen.Clone(), padding);
        }
    }
}
