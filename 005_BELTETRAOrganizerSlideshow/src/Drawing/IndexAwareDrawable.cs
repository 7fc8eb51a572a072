/*
 * Wraps another drawable and forwards every drawing, geometry, decoration and z-order member to
 * it, adding an Index value kept only in the wrapper. Refresh requests from the wrapped drawable
 * are re-raised with the wrapper as sender, so listeners on the wrapper react to changes in the
 * wrapped one. The wrapper owns the wrapped drawable: disposing the wrapper detaches from its
 * event and disposes it too.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class IndexAwareDrawable : IDrawable, IIndexAware
    {
        /// <summary>
        /// Set only through the Index setter and never passed to the wrapped drawable, so it stays
        /// 0 until a caller assigns it.
        /// </summary>
        private int index;
        private IDrawable proxyObject;

        public IndexAwareDrawable(IDrawable proxyObject)
        {
            this.proxyObject = proxyObject;
            // Once subscribed, the wrapped drawable holds a reference to this wrapper until
            // Dispose removes the handler.
            this.proxyObject.RequestRefresh += new EventHandler(proxyObject_RequestRefresh);
        }

        public int Index
        {
            get { return index; }
            set { index = value; }
        }

        #region IDrawable Members

        public object Tag
        {
            get { return this.proxyObject.Tag; }
            set { this.proxyObject.Tag = value; }
        }

        public Point Location
        {
            get { return this.proxyObject.Location; }
        }

        public Size Size
        {
            get { return this.proxyObject.Size; }
        }

        public Rectangle Area
        {
            get { return this.proxyObject.Area; }
        }

        public void Draw(Graphics g)
        {
            this.proxyObject.Draw(g);
        }

        public bool HitTest(int x, int y)
        {
            return this.proxyObject.HitTest(x, y);
        }

        public bool HitTest(Point p)
        {
            return this.proxyObject.HitTest(p);
        }

        public void Translate(int offsetX, int offsetY)
        {
            this.proxyObject.Translate(offsetX, offsetY);
        }

        public void SetLocation(int x, int y)
        {
            this.proxyObject.SetLocation(x, y);
        }

        public void Resize(int width, int height)
        {
            this.proxyObject.Resize(width, height);
        }

        public void Resize(decimal factor)
        {
            this.proxyObject.Resize(factor);
        }

        public void Zoom(decimal factor)
        {
            this.proxyObject.Zoom(factor);
        }

        public IEnumerable<IDrawable> Decorations
        {
            get { return this.proxyObject.Decorations; }
        }

        public void AddDecoration(IDrawable drawable)
        {
            this.proxyObject.AddDecoration(drawable);
        }

        public void ClearDecorations()
        {
            this.proxyObject.ClearDecorations();
        }

        public bool HasDecoration<T>() where T : IDrawable
        {
            return this.proxyObject.HasDecoration<T>();
        }

        public void RemoveDecorations<T>() where T : IDrawable
        {
            this.proxyObject.RemoveDecorations<T>();
        }

        public void RemoveDecorations<T>(object tag) where T : IDrawable
        {
            this.proxyObject.RemoveDecorations<T>(tag);
        }

        #endregion

        #region IRelocatable Members

        public void Resize(Size size)
        {
            this.proxyObject.Resize(size);
        }

        public void SetLocation(Point point)
        {
            this.proxyObject.SetLocation(point);
        }

        #endregion

        public int ZIndex
        {
            get { return this.proxyObject.ZIndex; }
            set { this.proxyObject.ZIndex = value; }
        }

        public void Dispose()
        {
            
            // A new delegate for the same method and instance compares equal, so this removes the
            // handler added in the constructor; doing it first means refreshes raised while the
            // wrapped drawable is disposed are not forwarded.
            proxyObject.RequestRefresh -= new EventHandler(proxyObject_RequestRefresh);
            proxyObject.Dispose();
        }

        public event EventHandler RequestRefresh;

        /// <summary>
        /// Substitutes the wrapper as sender and passes the original arguments unchanged; nothing
        /// is raised when no one has subscribed.
        /// </summary>
        private void proxyObject_RequestRefresh(object sender, EventArgs e)
        {
            if (RequestRefresh != null)
                RequestRefresh(this, e);
        }

        public int Left
        {
            get { return proxyObject.Left; }
        }

        public int Top
        {
            get { return proxyObject.Top; }
        }

        public int Width
        {
            get { return proxyObject.Width; }
        }

        public int Height
        {
            get { return proxyObject.Height; }
        }

        #region ICloneable Members

        public IDrawable Clone()
        {
            // The clone wraps and subscribes to a clone of the wrapped drawable, but its Index
            // starts at 0 rather than copying this one.
            return new IndexAwareDrawable(proxyObject.Clone());
        }

        #endregion
    }
}
