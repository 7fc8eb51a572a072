/*
 * Describes a batch of images to load: each spec pairs an id with a file, and the optional target
 * size applies to every image in the batch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow
{
    public class ImageLoadOptions
    {
        public ImageLoadOptions()
        {
            this.Images = new List<ImageSpec>();
        }

        public ImageSpec Add(Guid id, FileInfo file)
        {
            ImageSpec spec = new ImageSpec(id, file);
            this.Images.Add(spec);
            return spec;
        }

        public IList<ImageSpec> Images { get; set; }

        /// <summary>
        /// Optional. Image will be scaled.
        /// </summary>
        public Size? TargetSize { get; set; }
    }

    public class ImageSpec
    {
        public ImageSpec(Guid id, FileInfo file)
        {
            this.Id = id;
            this.FileInfo = file;
        }

        public Guid Id { get; set; }
        public FileInfo FileInfo { get; set; }

        public bool FileExists
        {
            get { return this.FileInfo.Exists; }
        }

        public Image Load()
        {
            // Image.FromFile keeps the file open until the returned image is disposed, and it
            // throws OutOfMemoryException for files it cannot decode.
            return Image.FromFile(FileInfo.FullName);
        }
    }
}
