/*
 * Draws one numbered box for the slot at ElementIndex in a row of slots spaced ElementWidth apart
 * from Left. The label is the one-based index. It is measured once with the shared bold font, and
 * that measurement both sets the box's minimum width and places the text, so sizing and drawing
 * agree.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    internal class ElementArea : DrawableBase
    {
        /// <summary>
        /// Static, so every instance measures and draws with the same font.
        /// </summary>
        private static Font font = new Font("Arial", 8.25f, FontStyle.Bold);

        public int ElementIndex { get; set; }

        public decimal ElementWidth { get; set; }

        protected override void InternalDraw(Graphics g)
        {
            string elementNumber = (ElementIndex + 1).ToString();
            SizeF numberSize = g.MeasureString(elementNumber, font);
            // The four extra pixels leave room around the label inside the outline.
            int minSize = (int)numberSize.Width + 4;
            var area = CalculateElementArea(ElementIndex, minSize);
            DrawElementBackground(g, area);
            DrawElementText(g, area, elementNumber, numberSize);
        }

        private Rectangle CalculateElementArea(int elementIndex, int minSize)
        {
            int elementSize = CalculateElementAreaWidth(minSize);
            int x = CalculateElementAreaLocation(elementIndex, elementSize);

            return new Rectangle(x, Top, elementSize, Height);
        }

        private int CalculateElementAreaLocation(int elementIndex, int actualElementWidth)
        {
            int elementX = (int)(Left + elementIndex * ElementWidth);
            // Centres the box on its slot. With Left 10, ElementWidth 8, index 2 and a box of 14,
            // the slot starts at 26 and the box at 26 + (8 - 14) / 2 = 23, so it overhangs by 3 on
            // each side.
            return (int)(elementX + (ElementWidth - actualElementWidth) / 2);
        }

        private int CalculateElementAreaWidth(int minSize)
        {
            // A slot narrower than the label widens the box instead of clipping the number.
            return (int)System.Math.Max(minSize, ElementWidth);
        }

        private void DrawElementBackground(Graphics g, Rectangle elementArea)
        {
            using (var brush = new LinearGradientBrush(elementArea, Color.White, Color.DarkGray, LinearGradientMode.ForwardDiagonal))
                g.FillRectangle(brush, elementArea);
            g.DrawRectangle(Pens.Black, elementArea);
        }

        private void DrawElementText(Graphics g, Rectangle elementArea, string text, SizeF textSize)
        {
            Point textStartingPoint = elementArea.GetTopLeftPointOfCenteredArea((int)textSize.Width, (int)textSize.Height);
            g.DrawString(text, font, Brushes.Black, textStartingPoint);
        }

        protected override IDrawable InternalClone()
        {
            return new ElementArea();
        }
    }
}
