/*
 * Provides shared geometry, decorations and cloning for canvas elements, leaving subclasses to
 * draw their own content and create a bare copy. Decorations are child drawables that follow their
 * owner: setting Location or Size pushes the same value to every decoration, and Draw paints the
 * element first and then each decoration in the order added, so decorations appear on top.
 * Translate, Resize, Zoom and SetLocation all go through the Location and Size setters, which
 * keeps decorations in step. Clone builds on InternalClone and copies position, size, z-index and
 * cloned decorations.
 */
using BELTETRA.Core;
using System.Collections.Generic;
using System.Drawing;
using System;
using System.Linq;
namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public abstract class DrawableBase : IDrawable, ICloneable<IDrawable>, IDisposable
    {

        /// <summary>
        /// Child drawables owned by this element; RemoveDecorations disposes the ones it removes,
        /// while ClearDecorations only empties the list.
        /// </summary>
        private IList<IDrawable> decorations;
        private Point location;
        private Size size;

        public DrawableBase()
            : this(new Point(), new Size())
        {

        }

        public DrawableBase(Point location, Size size)
        {
            decorations = new List<IDrawable>();
            Location = location;
            Size = size;
        }

        protected abstract void InternalDraw(Graphics g);
        protected abstract IDrawable InternalClone();
        /// <summary>
        /// Only stored here; Clone copies it to the new element.
        /// </summary>
        public int ZIndex { get; set; }

        public virtual Point Location
        {
            get
            {
                return location;
            }
            protected set
            {
                location = value;
                // Each decoration gets the owner's location unchanged, so all of them share the
                // owner's top-left corner.
                foreach (var decoration in decorations)
                {
                    decoration.SetLocation(location);
                }
            }
        }

        public virtual Size Size
        {
            get
            {
                return size;
            }
            protected set
            {
                size = value;
                foreach (var decoration in decorations)
                {
                    decoration.Resize(size);
                }
            }
        }

        /// <summary>
        /// Own content first, then decorations, so borders and annotations are painted over the
        /// element.
        /// </summary>
        public void Draw(Graphics g)
        {
            InternalDraw(g);
            foreach (var decoration in decorations)
            {
                decoration.Draw(g);
            }
        }

        public int Left
        {
            get { return Location.X; }
        }

        public int Top
        {
            get { return Location.Y; }
        }

        public int Height
        {
            get { return Size.Height; }
        }

        public int Width
        {
            get { return Size.Width; }
        }

        public int Bottom
        {
            // Bottom and Right are exclusive edges: Top 10 with Height 20 gives Bottom 30.
            get { return this.Top + Height; }
        }

        public int Right
        {
            get { return this.Left + Width; }
        }

        public virtual Rectangle Area
        {
            get
            {
                return new Rectangle(Location, Size);
            }
        }

        /// <summary>
        /// Rectangle.Contains includes the left and top edges but not the right and bottom ones: an
        /// element at (10,10) sized 20x20 hits (10,10) but not (30,30).
        /// </summary>
        public bool HitTest(int x, int y)
        {
            return Area.Contains(x, y);
        }

        public bool HitTest(Point p)
        {
            return Area.Contains(p);
        }


        public virtual void Translate(int offsetX, int offsetY)
        {
            this.Location = new Point(Location.X + offsetX, Location.Y + offsetY);
        }

        public virtual void Resize(int width, int height)
        {
            Size = new Size(width, height);
        }

        public virtual void Resize(Size size)
        {
            Size = size;
        }

        public void Resize(decimal factor)
        {
            // Scaling truncates toward zero: 101x75 by 0.5 gives 50x37.
            Resize((int)(Size.Width * factor), (int)(Size.Height * factor));
        }

        public void Zoom(decimal factor)
        {
            // Zoom scales the position about the origin as well as the size: at (40,30) and
            // 100x50, factor 1.5 gives (60,45) and 150x75.
            SetLocation((int)(Left * factor), (int)(Top * factor));
            Resize(factor);
        }

        public virtual void SetLocation(int x, int y)
        {
            Location = new Point(x, y);
        }

        public virtual void SetLocation(Point location)
        {
            Location = location;
        }



        public virtual void Dispose()
        {

        }


        public object Tag { get; set; }

        public IEnumerable<IDrawable> Decorations
        {
            get
            {
                return decorations;
            }
        }

        public IEnumerable<T> GetDecorations<T>() where T : IDrawable
        {
            return decorations.OfType<T>();
        }

        public T GetDecoration<T>() where T : IDrawable
        {
            // First throws InvalidOperationException when there is no decoration of type T;
            // HasDecoration checks for one first.
            return GetDecorations<T>().First();
        }

        public void AddDecoration(IDrawable decoration)
        {

            // Decorations that implement IDecoratedElementAware get this element as
            // DecoratedElement before they are positioned and sized.
            if (decoration is IDecoratedElementAware)
            {
                (decoration as IDecoratedElementAware).DecoratedElement = this;
            }
            // A new decoration starts at the owner's current location and size; nothing stops the
            // same decoration from being added twice.
            decoration.SetLocation(Location);
            decoration.Resize(Size);
            decorations.Add(decoration);
        }

        public void ClearDecorations()
        {
            decorations.Clear();
        }

        public void RemoveDecorations<T>() where T : IDrawable
        {
            RemoveDecorations(GetDecorations<T>());
        }

        public void RemoveDecorations<T>(object tag) where T : IDrawable
        {
            // The tag must not be null, because Equals is called on it.
            RemoveDecorations(decorations.OfType<T>().Where(d => tag.Equals(d.Tag)).ToList());
        }

        private void RemoveDecorations<T>(IEnumerable<T> toRemove) where T : IDrawable
        {
            // ToList takes a snapshot first, because GetDecorations is a lazy query over the same
            // list, and removing items while enumerating that list would throw.
            foreach (var d in toRemove.ToList())
            {
                decorations.Remove(d);
                // Removed decorations are disposed, so they must not be reused.
                d.Dispose();
            }
        }

        public bool HasDecoration<T>()
            where T : IDrawable
        {
            return decorations.OfType<T>().Any();
        }

        public IDrawable Clone()
        {
            // InternalClone gives a bare element; position, size, z-index and decoration copies
            // are added here, and each copy goes through AddDecoration so it follows the new
            // owner. Tag and RequestRefresh subscribers are not copied.
            var result = InternalClone();
            result.SetLocation(location);
            result.Resize(size);
            result.ZIndex = ZIndex;
            foreach (var d in decorations)
            {
                result.AddDecoration(d.Clone());
            }
            return result;
        }

        /// <summary>
        /// Subclasses call this to ask listeners to repaint, as DrawableImage does when an image or
        /// error arrives.
        /// </summary>
        protected void OnRequestRefresh()
        {
            if (RequestRefresh != null)
                RequestRefresh(this, EventArgs.Empty);
        }

        public event EventHandler RequestRefresh;


    }
}
