/*
 * A DrawableImage with a settable Index, whose clone already has pixels instead of waiting for a
 * load.
 */
using System.Drawing;
using System.IO;
namespace BELTETRA.Organizer.Slideshow.Drawing
{
    public class IndexAwareImage : DrawableImage, IIndexAware
    {

        public IndexAwareImage(FileInfo file)
            : base(file)
        {

        }

        public int Index { get; set; }

        protected override IDrawable InternalClone()
        {
            var result = new IndexAwareImage(this.file);
            if (image != null)
            {
                result.SetImage((Image)image.Clone());
            }
            else
            {
                // When nothing is loaded yet, the file is read synchronously and scaled to the
                // current width and height.
                result.SetImage(ImageOperations.FastProportionalScale(Image.FromFile(this.Path), Width, Height));
            }
            return result;
        }
    }
}
