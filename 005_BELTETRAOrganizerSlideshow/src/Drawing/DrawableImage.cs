/*
 * Draws a picture file on the canvas, showing a loading text until an image or an error is
 * supplied. Loading happens elsewhere: SetImage and SetException, which lock on the instance,
 * deliver the result and raise RequestRefresh so the owner repaints. InternalDraw prefers the
 * error text, then the image, then the loading text, and always adds a dark grey frame.
 */
using System.Drawing;
using System.IO;
using BELTETRA.Organizer.Slideshow.Resources;

namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class DrawableImage : DrawableBase, IImageLoadCallback
    {

        protected FileInfo file;

        protected Image image;

        /// <summary>
        /// Static, so every instance shares one font; GraphicsUnit.Pixel fixes its height in device
        /// pixels.
        /// </summary>
        private static Font loadingFont = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Pixel);

        private string exceptionText;

        public DrawableImage(FileInfo file)
        {
            this.file = file;
        }

        public Image Image { get { return image; } }

        public string Path { get { return file.FullName; } }

        protected override void InternalDraw(Graphics g)
        {
            // A stored error takes precedence over an image; a later SetImage clears the error.
            if (exceptionText == null)
            {
                if (IsReady())
                {
                    DrawImage(g);
                }
                else
                {
                    DrawLoadingText(g);
                }
            }
            else
            {
                DrawExceptionText(g);
            }
            g.DrawRectangle(Pens.DarkGray, Area);
        }

        private void DrawLoadingText(Graphics g)
        {
            DrawText(g, Texts.Loading, Brushes.Black);
        }

        private void DrawExceptionText(Graphics g)
        {
            DrawText(g, Texts.Exception + "!" + exceptionText, Brushes.Red);
        }

        private void DrawText(Graphics g, string text, Brush brush)
        {
            var padding = 3;
            g.DrawString(text, loadingFont, brush, new Point(Left + padding, Top + padding));
        }

        private void DrawImage(Graphics g)
        {
            // When the image size differs from the element size, the area is first filled with
            // grey so the uncovered margins show it; the image is then drawn at the point
            // Area.GetTopLeftPointOfCenteredArea gives for its width and height.
            if (image.Size != this.Size)
            {
                g.FillRectangle(Brushes.Gainsboro, this.Area);
            }
            g.DrawImage(image, Area.GetTopLeftPointOfCenteredArea(image.Width, image.Height));
        }

        /// <summary>
        /// Only the path changes; the current image stays until SetImage replaces it.
        /// </summary>
        public void SetPath(string newPath)
        {
            file = new FileInfo(newPath);
        }

        public void SetImage(Image image)
        {
            // The previous image is disposed before the new one is stored and any error is
            // cleared, so a successful load replaces an earlier failure.
            DisposeImage();
            lock (this)
            {
                exceptionText = null;
                this.image = image;
            }
            OnRequestRefresh();
        }

        public void SetException(string exceptionText)
        {
            lock (this)
            {
                this.exceptionText = exceptionText;
            }
            OnRequestRefresh();
        }

        public bool IsReady()
        {
            lock (this)
            {
                // Ready means loading finished either way, with an image or with an error.
                return image != null || exceptionText != null;
            }
        }

        public override void Dispose()
        {
            DisposeImage();
        }

        private void DisposeImage()
        {
            if (image != null)
            {
                this.image.Dispose();
            }
        }

        protected override IDrawable InternalClone()
        {
            // The copy gets only the file, so its pixels must be supplied again.
            return new DrawableImage(file);
        }
    }
}
