/*
 * Layout that leaves elements where they were placed: adding, removing and realigning never move
 * anything, and its size is always 1024 by 768.
 */
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class FloatingLayout : LayoutBase
    {
        protected override void Align(IDrawable element)
        {
        }

        public override void Realign(IDrawable element)
        {
        }

        public override void Realign(IDrawable element, int index)
        {
        }

        public override void RealignAll()
        {
        }

        public override Size Size
        {
            get { return new Size(1024, 768); }
        }
    }
}
