/*
 * Keeps an original image and caches one scaled copy of a cropped region of it. The copy is
 * rebuilt only when the requested size or zoom area changes. Size, Width and Height describe the
 * cached copy once one exists and the original before that.
 */
using System.Drawing;
using BELTETRA.Organizer.Slideshow.Resources;

namespace BELTETRA.Organizer.Slideshow
{
    public class ResizeImageProxy
    {
        private Image originalImage;
        private Image resizedImage;
        /// <summary>
        /// Together with a null cached image, these empty defaults make the first GetForSize call
        /// always build.
        /// </summary>
        private Size targetSize = Size.Empty;
        private Rectangle zoomArea = Rectangle.Empty;

        public ResizeImageProxy(Image image)
        {
            this.originalImage = image;
        }

        public Size Size
        {
            get
            {
                if (resizedImage == null)
                {
                    return originalImage.Size;
                }
                return resizedImage.Size;
            }
        }

        public int Height
        {
            get
            {
                return Size.Height;
            }
        }

        public int Width
        {
            get
            {
                return Size.Width;
            }
        }

        public int OriginalWidth
        {
            get
            {
                return originalImage.Width;
            }
        }

        public int OriginalHeight
        {
            get
            {
                return originalImage.Height;
            }
        }

        private void SetResizedImage(Image image)
        {
            // Disposing the old copy means an image returned by an earlier GetForSize call becomes
            // unusable once a different size or area is requested.
            if (resizedImage != null)
            {
                resizedImage.Dispose();
            }

            resizedImage = image;
        }

        public Image GetForSize(Size size, Rectangle zoomArea)
        {
            if (resizedImage != null && targetSize == size && this.zoomArea == zoomArea)
            {
                // Returns the instance the proxy owns. Disposing it outside would break this
                // cached path.
                return resizedImage;
            }

            targetSize = size;
            this.zoomArea = zoomArea;

            // Cropping is skipped whenever the zoom area's size equals the original's, whatever
            // its location. The temporary crop is disposed after scaling, so only the scaled copy
            // is kept.
            if (originalImage.Size != zoomArea.Size)
            {
                using (Image cropedImage = ImageOperations.Crop(originalImage, zoomArea))
                {
                    SetResizedImage(ImageOperations.FastProportionalScale(cropedImage, size.Width, size.Height));
                }
            }
            else
            {
                SetResizedImage(ImageOperations.FastProportionalScale(originalImage, size.Width, size.Height));
            }

            return resizedImage;
        }
    }
}
