/*
 * Describes what a drawable element provides: position and size, drawing onto a Graphics, hit
 * testing, moving and resizing, decoration elements attached to it, an event asking for a refresh,
 * a stacking order and a free tag. IIndexAware and IDecoratedElementAware add an index and a link
 * from a decoration back to the element it decorates.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public interface IIndexAware
    {
        int Index { get; set; }
    }

    public interface IDecoratedElementAware
    {
        /// <summary>
        ///   Gets or sets the decorated element.
        /// </summary>
        /// <value>The decorated element.</value>
        IDrawable DecoratedElement { get; set; }
    }

    /// <summary>
    /// Elements can clone themselves to this same interface and must be disposed.
    /// </summary>
    public interface IDrawable : BELTETRA.Core.ICloneable<IDrawable>, IDisposable
    {
        int Left { get; }
        int Top { get; }
        int Width { get; }
        int Height { get; }
        Point Location { get; }
        Size Size { get; }
        Rectangle Area { get; }
        void Draw(Graphics g);
        bool HitTest(int x, int y);
        bool HitTest(Point p);
        void Translate(int offsetX, int offsetY);
        void SetLocation(int x, int y);
        void Resize(int width, int height);
        void Resize(decimal factor);
        void Zoom(decimal factor);
        void Resize(Size size);
        void SetLocation(Point point);
        IEnumerable<IDrawable> Decorations { get; }

        void AddDecoration(IDrawable drawable);
        void ClearDecorations();
        bool HasDecoration<T>() where T : IDrawable;
        void RemoveDecorations<T>() where T : IDrawable;
        void RemoveDecorations<T>(object tag) where T : IDrawable;
        event EventHandler RequestRefresh;

        int ZIndex { get; set; }
        object Tag { get; set; }
    }
}
