/*
 * Copies every picture of a slideshow into a folder under numbered names and can write a matching
 * slideshow file there. CreateTargetFileName builds the names by padding each picture's index with
 * a format made once in the constructor, so the digit count follows the picture count at
 * construction time. ExistsAnyTargetFile uses the same names, which lets a caller check for
 * clashes before exporting.
 */
using System;
using System.IO;
using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Slideshow.Model;

namespace BELTETRA.Organizer.Slideshow.Export
{
    public class SlideshowExport : ISlideshowExport
    {
        private Slideshow slideshow;
        private string formatString;
        private IDiskAdapter diskAdapter;

        public SlideshowExport(Slideshow slideshow, IDiskAdapter diskAdapter)
        {
            Require.IsNotNull(slideshow, "slideshow");
            Require.IsNotNull(diskAdapter, "diskAdapter");
            this.slideshow = slideshow;
            this.diskAdapter = diskAdapter;
            CreateFormatString();
        }

        protected Slideshow Slideshow
        {
            get { return slideshow; }
        }

        public virtual bool ExistsAnyTargetFile(ExportOptions options)
        {
            for (int index = 0; index < slideshow.Count; index++)
            {
                if (diskAdapter.ExistsFile(CreateTargetFileName(options, index)))
                    return true;
            }

            return false;
        }

        private void CreateFormatString()
        {
            // Adds a digit each time dividing the count by ten again leaves more than 1. A count
            // of 10 gives "0" for indexes 0 to 9, 11 and 100 give "00", and 1000 gives "000".
            formatString = "0";
            decimal remaining = slideshow.Count;
            while ((remaining /= 10) > 1)
                formatString += "0";
        }

        public virtual void ExportCollectionToFolder(ExportOptions options)
        {
            if (!diskAdapter.ExistsDirectory(options.TargetFolder))
                throw new ArgumentException("Target directory does not exist.");

            for (int index = 0; index < slideshow.Count; index++)
                diskAdapter.CopyFile(slideshow[index].Location, CreateTargetFileName(options, index));

            if (options.ExportSlideshowFile)
            {
                // The clone keeps the name and description. Its pictures are dropped and replaced
                // by the copied files in the same order, so the saved file refers to the exported
                // copies.
                Slideshow exportedSlideshow = slideshow.Clone();
                exportedSlideshow.Clear();
                int pictureIndex = 0;
                foreach (IPicture picture in slideshow.Pictures)
                {
                    exportedSlideshow.Add(new DiskPicture(CreateTargetFileName(options, pictureIndex), ""));
                    pictureIndex++;
                }

                using (var editor = new SlideshowEditor(exportedSlideshow))
                {
                    editor.SaveAs(Path.Combine(options.TargetFolder, exportedSlideshow.Name + ".shw"));
                }
            }
        }

        protected string CreateTargetFileName(ExportOptions options, int index)
        {
            IPicture picture = slideshow[index];
            string extension = diskAdapter.GetExtension(picture.Name);
            // Index 7 with format "000" and prefix "trip" gives "trip_007" followed by the
            // picture's extension.
            string targetFileName = index.ToString(formatString) + extension;
            if (!string.IsNullOrEmpty(options.Prefix))
                targetFileName = options.Prefix + "_" + targetFileName;

            return diskAdapter.Combine(options.TargetFolder, targetFileName);
        }
    }
}
