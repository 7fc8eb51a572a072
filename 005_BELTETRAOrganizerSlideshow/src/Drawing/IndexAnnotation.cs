/*
 * Draws a "position / count" label beneath the element it decorates, taking the position from the
 * canvas ordering; with no decorated element the label is "-".
 */
using System;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class IndexAnnotation : DrawableBase, IDecoratedElementAware, ICanvasAware
    {
        public IndexAnnotation()
        {
        }

        public IndexAnnotation(IDrawable decoratedElement)
        {
            this.DecoratedElement = decoratedElement;
        }

        public IDrawable DecoratedElement { get; set; }

        public ICanvas Canvas { get; set; }

        /// <summary>
        /// The text is centred on this annotation's own width and drawn 6 pixels below its bottom
        /// edge; e.g. width 100 and text 30 wide start it at Left + 35.
        /// </summary>
        protected override void InternalDraw(System.Drawing.Graphics g)
        {
            string indexText = CreateIndexText();
            SizeF textSize = g.MeasureString(indexText, font);
            g.DrawString(CreateIndexText(),
                font,
                Brushes.Black,
                this.Left + (Width - textSize.Width) / 2,
                this.Bottom + 6);
        }

        private string CreateIndexText()
        {
            if (DecoratedElement == null)
                return "-";
            // The canvas index is zero-based, so the first of five elements reads "1 / 5".
            return string.Format("{0} / {1}", Canvas.IndexOf(DecoratedElement) + 1, Canvas.ElementCount);
        }

        protected override IDrawable InternalClone()
        {
            return new IndexAnnotation()
            {
                Canvas = this.Canvas
            };
        }

        private static Font font = new Font("Arial", 8.25f);
    }
}
