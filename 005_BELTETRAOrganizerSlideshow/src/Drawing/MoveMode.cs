/*
 * Acts as a mouse mode that highlights what the pointer is over. Each Move first clears the
 * borders tagged as highlight from the canvas, then adds a new steel-blue border to the element
 * under the point, if there is one.
 */
using System.Drawing;
namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class MoveMode : IMouseMode
    {
        private const string HIGHLIGHT_BORDER_TAG = "highlight";

        private ICanvas canvas;

        public MoveMode(ICanvas canvas)
        {
            this.canvas = canvas;
        }

        public void Move(Point point)
        {
            canvas.RemoveDecorations<Border>(HIGHLIGHT_BORDER_TAG);
 
            IDrawable element = canvas.GetElementAt(point);
            if (element != null)
                element.AddDecoration(CreateBorder());
        }

        private Border CreateBorder()
        {
            return new Border(new Pen(Brushes.SteelBlue, 1), 0) { Tag = HIGHLIGHT_BORDER_TAG };
        }

        public void ScrollHorizontal(int delta)
        {
        }

        public void Dispose()
        {
        }
    }
}
