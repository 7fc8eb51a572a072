/*
 * Reads an image's orientation from its metadata property 0x0112 and maps stored values 1 to 8
 * onto Orientation values, falling back to Horizontal when the property is absent or holds another
 * value. Overloads take a file with an optional decoded image, or parallel lists of files and
 * images.
 */
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.IO;
using System.Drawing.Imaging;

namespace BELTETRA.Organizer.Slideshow
{
    public class ImagePropertyOrientationDetector : IOrientationDetector
    {
        #region IOrientationDetector Members

        public Orientation Detect(Image image)
        {
            PropertyItem propertyItem = image.PropertyItems
                .Where(p => p.Id == 0x0112)
                .FirstOrDefault();

            if (propertyItem == null)
                return Orientation.Horizontal;

            // Only the first byte of the raw property value is read; e.g. a first byte of 6 yields
            // Rotate90.
            int orientationValue = propertyItem.Value.First();
            switch (orientationValue)
            {
                case 1:
                    return Orientation.Horizontal;
                case 2:
                    return Orientation.MirrorHorizontal;
                case 3:
                    return Orientation.Rotate180;
                case 4:
                    return Orientation.MirrorVertical;
                case 5:
                    return Orientation.MirrorHorizontalRotate270;
                case 6:
                    return Orientation.Rotate90;
                case 7:
                    return Orientation.MirrorHorizontalRotate90;
                case 8:
                    return Orientation.Rotate270;
            }

            return Orientation.Horizontal;
        }

        public Orientation Detect(FileInfo file, Image image)
        {
            if (image == null)
            {
                // With no image supplied, the file is opened just to read the property and is
                // disposed afterwards.
                using (Image i = Image.FromFile(file.FullName))
                {
                    return Detect(i);
                }
            }
            return Detect(image);
        }

        public IList<Orientation> Detect(IList<FileInfo> files, IList<Image> images)
        {
            IList<Orientation> results = new List<Orientation>();
            for (int i = 0; i < files.Count; i++)
            {
                Image image = null;
                // The images list may be shorter than the files list; e.g. three files and one
                // image use that image for the first file and reopen the other two from disk.
                if (images.Count > i)
                {
                    image = images[i];
                }
                results.Add(this.Detect(files[i], image));
            }
            return results;

        }

        #endregion
    }
}
