/*
 * Base for layouts that keep elements in insertion order and leave positioning to subclasses:
 * adding an element appends it and then aligns it, and removing one realigns all that remain.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public abstract class LayoutBase : ILayout
    {
        public LayoutBase()
        {
            this.elements = new List<IDrawable>();
        }

        public abstract Size Size { get; }

        public virtual void Zoom(decimal factor)
        {
        }

        private IList<IDrawable> elements;
        protected IList<IDrawable> Elements
        {
            get { return elements; }
        }

        protected abstract void Align(IDrawable element);

        public virtual void AddNew(IDrawable element)
        {
            this.elements.Add(element);
            // Runs after the add, so the new element already counts in ElementCount and holds the
            // last index when Align places it.
            Align(element);
        }

        public abstract void Realign(IDrawable element);

        public abstract void Realign(IDrawable element, int index);

        public abstract void RealignAll();

        public virtual void Remove(IDrawable element)
        {
            this.elements.Remove(element);
            RealignAll();
        }

        public virtual IDrawable GetElementAt(int index)
        {
            // An index outside 0 to ElementCount - 1 throws from the list indexer.
            return Elements[index];
        }

        public int ElementCount
        {
            get { return elements.Count; }
        }

        public int IndexOf(IDrawable element)
        {
            return elements.IndexOf(element);
        }

        private IEnumerable<IDrawable> ElementsOrderedByZIndex
        {
            // OrderBy is stable, so elements with equal ZIndex keep their insertion order.
            get { return elements.OrderBy(e => e.ZIndex); }
        }
    }
}
