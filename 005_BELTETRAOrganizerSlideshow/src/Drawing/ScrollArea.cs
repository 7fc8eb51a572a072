using System;
using System.Drawing;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    /// <summary>
    /// A strip that shows the whole canvas scaled to its width: one numbered box per element and a
    /// frame around the visible part. Pressing or dragging in it scrolls the visible part there.
    /// Value is the horizontal offset in canvas pixels.
    /// </summary>
    public class ScrollArea : DrawableBase
    {
        private ILayout layout;
        private ElementArea elementArea = new ElementArea();
        private ScreenArea screenArea = new ScreenArea();
        private bool mouseOver;
        private int value;

        public ScrollArea(ILayout layout)
        {
            this.layout = layout;
        }

        public int ScreenWidth { get; set; }

        public int ElementCount { get; set; }

        public int CanvasWidth { get; set; }

        public int Value
        {
            get { return value; }
            set
            {
                int delta = value - this.value;
                this.value = value;
                if (delta != 0)
                    OnValueChanged(delta);
            }
        }

        /// <summary>
        /// Strip pixels per canvas pixel. A canvas narrower than the screen fills only part of
        /// the strip.
        /// </summary>
        private decimal Scale
        {
            get { return (decimal)Width / Math.Max(1, Math.Max(CanvasWidth, ScreenWidth)); }
        }

        private decimal ElementWidth
        {
            get { return ElementCount == 0 ? 0 : CanvasWidth * Scale / ElementCount; }
        }

        protected override void InternalDraw(Graphics g)
        {
            g.FillRectangle(Brushes.Gainsboro, Area);
            elementArea.SetLocation(Left, Top + 3);
            elementArea.Resize(Width, Height - 6);
            elementArea.ElementWidth = ElementWidth;
            for (int index = 0; index < ElementCount; index++)
            {
                elementArea.ElementIndex = index;
                elementArea.Draw(g);
            }
            screenArea.SetLocation(Location);
            screenArea.Resize(Size);
            screenArea.AreaX = (int)(Value * Scale);
            screenArea.AreaWidth = (int)(ScreenWidth * Scale);
            screenArea.Draw(g);
            g.DrawRectangle(mouseOver ? Pens.SteelBlue : Pens.DarkGray, Area);
        }

        public void MouseMove(MouseEventArgs mouseEventArgs)
        {
            mouseOver = HitTest(mouseEventArgs.Location);
            // Also reached while an element is dragged, so the canvas scrolls under it.
            if (mouseOver && mouseEventArgs.Button == MouseButtons.Left)
                ScrollTo(mouseEventArgs.X);
        }

        public void MouseDown(MouseEventArgs mouseEventArgs)
        {
            if (HitTest(mouseEventArgs.Location))
                ScrollTo(mouseEventArgs.X);
        }

        public void MouseLeave()
        {
            mouseOver = false;
        }

        /// <summary>
        /// Centres the visible part on the canvas point under x, kept within the canvas.
        /// </summary>
        private void ScrollTo(int x)
        {
            int centre = (int)((x - Left) / Scale) - ScreenWidth / 2;
            Value = Math.Max(0, Math.Min(centre, CanvasWidth - ScreenWidth));
        }

        /// <summary>
        /// The index of the box under the point, at most elementCount.
        /// </summary>
        public int GetElementIndex(Point point, int elementCount)
        {
            if (ElementWidth == 0)
                return 0;
            return Math.Max(0, Math.Min((int)((point.X - Left) / ElementWidth), elementCount));
        }

        protected override IDrawable InternalClone()
        {
            return new ScrollArea(layout);
        }

        protected void OnValueChanged(int delta)
        {
            if (ValueChanged != null)
                ValueChanged(this, new ScrollAreaEventArgs(delta));
        }

        public event EventHandler<ScrollAreaEventArgs> ValueChanged;
    }
}
