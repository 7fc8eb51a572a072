/*
 * Lays elements out in one row of equal cells, each the raster width plus marginX on both sides,
 * starting at the given location. Every change ends in RepositionAll. It walks the element list in
 * order, places and resizes each element by its list index, and gives that index to IIndexAware
 * elements, so list order is row order. Moving an element means taking it out of the list and
 * reinserting it at a slot.
 */
using System.Drawing;
using System;
namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class HorizontalRasterLayout : LayoutBase
    {
        private Point location;
        private int marginX;
        private int marginY;

        public HorizontalRasterLayout(Point location, Size rasterSize, int marginX, int marginY)
        {
            this.location = location;
            RasterSize = rasterSize;
            this.marginX = marginX;
            this.marginY = marginY;
        }

        public override void Zoom(decimal factor)
        {
            base.Zoom(factor);

            // Only the raster scales, with truncation: 100 x 75 at factor 1.5 becomes 150 x 112.
            // The margins keep their values.
            RasterSize = new Size((int)(RasterSize.Width * factor), (int)(RasterSize.Height * factor));
            RepositionAll();
        }

        public override Size Size
        {
            get
            {
                // Width grows with the count: 3 elements with raster width 100 and marginX 5 give
                // 3 x 110 = 330.
                return new Size(ElementCount * ElementWidthIncludingMargin(), RasterSize.Height + 2 * marginY);
            }
        }

        public Size RasterSize { get; set; }

        private int ElementWidthIncludingMargin()
        {
            return RasterSize.Width + marginX * 2;
        }

        protected override void Align(IDrawable element)
        {
            // The whole row is laid out again rather than only the given element, which also keeps
            // every IIndexAware index in step.
            RepositionAll();
        }

        public override void Realign(IDrawable element)
        {
            int elementIncludingMarginWidth = ElementWidthIncludingMargin();
            // Picks the nearest slot by rounding, measured from the row's start. With a cell of 110
            // and the row at X 0, X 170 gives (170 + 55) / 110 = 2; a place left of the row gives 0.
            int elementIndex = Math.Max(0, (element.Location.X - location.X + elementIncludingMarginWidth / 2) / elementIncludingMarginWidth);
            Realign(element, elementIndex);
        }

        public override void Realign(IDrawable element, int index)
        {
            Elements.Remove(element);
            // The element is removed first, so the clamp uses the reduced count and any index past
            // the end puts the element last.
            Elements.Insert(Math.Min(index, ElementCount), element);
            RepositionAll();
        }

        public override void RealignAll()
        {
            RepositionAll();
        }

        private void RepositionAll()
        {
            for (int index = 0; index < ElementCount; index++)
            {
                IDrawable element = Elements[index];
                SetElementLocationAndSize(element, index);
                if (element is IIndexAware)
                    (element as IIndexAware).Index = index;
            }
        }

        private void SetElementLocationAndSize(IDrawable element, int index)
        {
            element.SetLocation(location.X + ElementWidthIncludingMargin() * index + marginX, location.Y + marginY);
            element.Resize(RasterSize);
        }
    }
}
