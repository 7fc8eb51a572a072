/*
 * Maps the EXIF orientation tag of image files to an Orientation value through a tag reader
 * service. The list overload reads the tag for all files in one batch run and returns orientations
 * in the same order as the files, while the single-file overload reads one file. A file without
 * the tag, or with an unrecognized value, is treated as horizontal.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using BELTETRA.Organizer.Exif;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow
{
    public class ExifTagOrientationDetector : IOrientationDetector
    {
        private const string ORIENTATION_TAG_NAME = "Orientation";

        private IExifToolTagReaderService exifReader;

        public ExifTagOrientationDetector(IExifToolTagReaderService exifReader)
        {
            this.exifReader = exifReader;
        }

        #region IOrientationDetector Members

        public IList<Orientation> Detect(IList<FileInfo> files, IList<Image> images)
        {
            IList<Orientation> orientations = new List<Orientation>();
            // Only the orientation tag is requested, and the batch results are looked up by each
            // file's full path.
            var tags = exifReader.BatchReadTags(files.Select(f => f.FullName).ToList(), new[] { ORIENTATION_TAG_NAME }).Run();

            IList<ExifTag> exifTagList;
            foreach (var file in files)
            {
                exifTagList = tags[file.FullName];
                orientations.Add(GetOrientationFromTags(exifTagList));
            }

            return orientations;
        }

        public Orientation Detect(FileInfo file, Image image)
        {
            var tags = exifReader.ReadTags(file.FullName, new[] { ORIENTATION_TAG_NAME });
            return GetOrientationFromTags(tags);
        }

        #endregion

        private Orientation GetOrientationFromTags(IList<ExifTag> tags)
        {
            // A file with no orientation tag is taken as normal orientation.
            if (tags.Count == 0)
                return Orientation.Horizontal;

            // Only the first returned tag is parsed.
            return Parse(tags[0].Value);
        }

        private Orientation Parse(string tagValue)
        {
            // Values are matched as exact text labels; any other text, including a difference in
            // case, falls back to Horizontal.
            switch (tagValue)
            {
                case "Horizontal (normal)":
                    return Orientation.Horizontal;
                case "Mirror horizontal":
                    return Orientation.MirrorHorizontal;
                case "Rotate 180":
                    return Orientation.Rotate180;
                case "Mirror vertical":
                    return Orientation.MirrorVertical;
                case "Mirror horizontal and rotate 270 CW":
                    return Orientation.MirrorHorizontalRotate270;
                case "Rotate 90 CW":
                    return Orientation.Rotate90;
                case "Mirror horizontal and rotate 90 CW":
                    return Orientation.MirrorHorizontalRotate90;
                case "Rotate 270 CW":
                    return Orientation.Rotate270;
                default:
                    return Orientation.Horizontal;
            }
        }
    }
}
