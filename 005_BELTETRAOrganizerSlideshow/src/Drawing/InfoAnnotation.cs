/*
 * Draws text lines below the annotated area, wrapping each line by characters to fit the area's
 * width. InternalDraw takes the lines from GetLines, which subclasses can override, and splits
 * them with ResizeLines and ResizeLine. It then stacks the pieces downward, one measured text
 * height apart.
 */
using System.Collections.Generic;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class InfoAnnotation : DrawableBase
    {
        private static Font font = new Font("Arial", 8.25f);
        private string[] texts;

        public InfoAnnotation(params string[] texts)
        {
            this.texts = texts;
        }

        protected virtual string[] GetLines()
        {
            return this.texts;
        }

        protected override void InternalDraw(Graphics g)
        {
            // The gap below the area is one measured text height plus 6 pixels. With a height of
            // 13, the first line starts 19 pixels below Bottom.
            int anchorDistance = 6 + (int)g.MeasureString("a", font).Height;

            int top = this.Bottom + anchorDistance;

            string[] lines = ResizeLines(g, GetLines());

            foreach (string line in lines)
            {                
                SizeF txtSize = g.MeasureString(line, font);
                Rectangle textRectangle = new Rectangle(Left, top, Width, (int)txtSize.Height + 1);
                g.DrawString(line, font, Brushes.Black, textRectangle);
                top += (int)txtSize.Height;
            }
        }

        private string[] ResizeLines(Graphics g, string[] lines)
        {
            List<string> result = new List<string>();
            foreach (string line in lines)
            {
                result.AddRange(this.ResizeLine(g, line));
            }
            return result.ToArray();
        }

        private IList<string> ResizeLine(Graphics g, string line)
        {
            IList<string> result = new List<string>();

            while (line.Length > 0)
            {
                string part = line;

                // Characters are dropped from the end until the piece fits, but at least one is
                // always kept. Each pass therefore shortens line, and the loop ends even when a
                // single character is too wide. An empty line yields no piece.
                while (part.Length > 1 && IsTooLong(g, part))
                {
                    part = part.Remove(part.Length - 1);
                }

                result.Add(part);

                line = line.Remove(0, part.Length);
            }
            return result;
        }

        private bool IsTooLong(Graphics g, string line)
        {
            return g.MeasureString(line, font).Width > this.Width;
        }

        protected override IDrawable InternalClone()
        {
            return new InfoAnnotation(this.texts);
        }
    }
}
