/*
 * Helpers that place a rectangle of a given size centred inside another rectangle.
 */
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public static class GeometryExtensions
    {
        public static Rectangle CenterIn(this Rectangle rectangle, Rectangle targetArea)
        {
            return new Rectangle(GetTopLeftPointOfCenteredArea(targetArea, rectangle.Width, rectangle.Height), new Size(rectangle.Width, rectangle.Height));
        }

        public static Point GetTopLeftPointOfCenteredArea(this Rectangle area, int width, int height)
        {
            // Integer division rounds down: an area at X 0 with width 101 and an item width of 50
            // gives X 25. An item larger than the area gets a negative offset and overhangs both
            // sides.
            return new Point(area.X + (area.Width - width) / 2, area.Y + (area.Height - height) / 2);
        }
    }
}
