/*
 * Wraps a file on disk as a picture with free-text notes. Name and location come from the
 * FileInfo, and Clone gives the copy the same FileInfo object.
 */
using System.IO;
using BELTETRA.Core;

namespace BELTETRA.Organizer.Slideshow.Model
{
    public class DiskPicture : IPicture, ICloneable<IPicture>
    {
        private FileInfo fileInfo;

        /// <summary>
        /// The path goes through FileInfo, which does not require the file to exist.
        /// </summary>
        public DiskPicture(string path, string notes = "")
            : this(new FileInfo(path), notes)
        {
        }

        public DiskPicture(FileInfo fileInfo, string notes = "")
        {
            this.fileInfo = fileInfo;
            Notes = notes;
        }

        public string Location
        {
            get 
            {
                return fileInfo.FullName;
            }
        }

        public string Name
        {
            get { return fileInfo.Name; }
        }

        public FileInfo FileInfo
        {
            get { return fileInfo; }
        }

        public string Notes { get; set; }

        public bool HasNotes
        {
            // Only null counts as having no notes, so the default empty string still reports true.
            get { return Notes != null; }
        }

        public IPicture Clone()
        {
            return new DiskPicture(fileInfo, Notes);
        }
    }
}
