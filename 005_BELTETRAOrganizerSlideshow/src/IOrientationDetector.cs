/*
 * Names eight rotations and mirrorings of an image, and detects which one applies to a file and
 * its loaded image, singly or for lists of files and images.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace BELTETRA.Organizer.Slideshow
{
    public enum Orientation
    {
        Horizontal,
        Rotate180,

        MirrorVertical,
        MirrorHorizontal,

        MirrorHorizontalRotate270,
        Rotate90,

        MirrorHorizontalRotate90,
        Rotate270,
    }

    public interface IOrientationDetector
    {
        Orientation Detect(FileInfo file, Image image);

        IList<Orientation> Detect(IList<FileInfo> files, IList<Image> images);
    }
}
