/*
 * Defines a surface holding ordered drawable elements that can be found by index or point,
 * reordered, refreshed and stripped of decorations of one type; ICanvasAware lets an object be
 * handed its canvas.
 */
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public interface ICanvas
    {
        int ElementCount { get; }
        void Refresh();
        int IndexOf(IDrawable element);
        void MoveToFront(IDrawable element);
        void Realign(IDrawable element, int index);
        void Realign(IDrawable element);
        IDrawable GetElementAt(Point location);
        IDrawable GetElementAt(int index);
        void RemoveDecorations<T>() where T : IDrawable;
        void RemoveDecorations<T>(object tag) where T : IDrawable;
    }

    public interface ICanvasAware
    {
        ICanvas Canvas { get; set; }
    }
}
