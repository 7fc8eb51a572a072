using System;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow
{
    public static class ImageOperations
    {
        /// <summary>
        /// The factor that fits w x h into targetW x targetH keeping the aspect ratio. 400x300
        /// into 200x200 gives 0.5.
        /// </summary>
        public static decimal ProportionalScaleRatio(int w, int h, int targetW, int targetH)
        {
            return Math.Min((decimal)targetW / w, (decimal)targetH / h);
        }

        /// <summary>
        /// Returns a new image that fits into width x height, scaled up or down. The original is
        /// left to the caller.
        /// </summary>
        public static Image FastProportionalScale(Image image, int width, int height)
        {
            decimal ratio = ProportionalScaleRatio(image.Width, image.Height, width, height);
            return new Bitmap(image, Math.Max(1, (int)(image.Width * ratio)), Math.Max(1, (int)(image.Height * ratio)));
        }

        /// <summary>
        /// Turns the image upright in place. With a target size, a scaled copy is returned and the
        /// original is disposed.
        /// </summary>
        public static Image RotateScale(Image image, Orientation orientation, Size? targetSize)
        {
            image.RotateFlip(GetRotateFlipType(orientation));
            if (!targetSize.HasValue)
                return image;

            using (image)
                return FastProportionalScale(image, targetSize.Value.Width, targetSize.Value.Height);
        }

        private static RotateFlipType GetRotateFlipType(Orientation orientation)
        {
            switch (orientation)
            {
                case Orientation.MirrorHorizontal:
                    return RotateFlipType.RotateNoneFlipX;
                case Orientation.Rotate180:
                    return RotateFlipType.Rotate180FlipNone;
                case Orientation.MirrorVertical:
                    return RotateFlipType.RotateNoneFlipY;
                case Orientation.MirrorHorizontalRotate270:
                    return RotateFlipType.Rotate90FlipX;
                case Orientation.Rotate90:
                    return RotateFlipType.Rotate90FlipNone;
                case Orientation.MirrorHorizontalRotate90:
                    return RotateFlipType.Rotate270FlipX;
                case Orientation.Rotate270:
                    return RotateFlipType.Rotate270FlipNone;
                default:
                    return RotateFlipType.RotateNoneFlipNone;
            }
        }

        /// <summary>
        /// Copies the area into a new image. Parts of the area outside the image stay transparent.
        /// </summary>
        public static Image Crop(Image image, Rectangle area)
        {
            var result = new Bitmap(area.Width, area.Height);
            using (Graphics g = Graphics.FromImage(result))
                g.DrawImage(image, new Rectangle(0, 0, area.Width, area.Height), area, GraphicsUnit.Pixel);
            return result;
        }

        /// <summary>
        /// The rectangle spanned by two corners in any order.
        /// </summary>
        public static Rectangle GetRectangle(Point start, Point end)
        {
            return Rectangle.FromLTRB(Math.Min(start.X, end.X), Math.Min(start.Y, end.Y), Math.Max(start.X, end.X), Math.Max(start.Y, end.Y));
        }

        /// <summary>
        /// Maps a drag on screen to the part of the current area it covers, in image pixels
        /// relative to that area. The area is shown scaled to fit the screen and shifted by
        /// imageOffset; the result is cut to the area.
        /// </summary>
        public static Rectangle ZoomArea(Point start, Point end, Size areaSize, Size screenSize, Size imageOffset)
        {
            var screenArea = GetRectangle(start - imageOffset, end - imageOffset);
            decimal factor = ProportionalScaleRatio(areaSize.Width, areaSize.Height, screenSize.Width, screenSize.Height);
            var result = Rectangle.FromLTRB((int)(screenArea.Left / factor), (int)(screenArea.Top / factor), (int)(screenArea.Right / factor), (int)(screenArea.Bottom / factor));
            return Rectangle.Intersect(result, new Rectangle(Point.Empty, areaSize));
        }
    }
}
