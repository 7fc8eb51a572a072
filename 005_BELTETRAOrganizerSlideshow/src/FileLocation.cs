/*
 * Records where a missing picture was expected (OldPath), where it was found (NewPath), and its
 * list position.
 */
using System.IO;

namespace BELTETRA.Organizer.Slideshow
{
    public class FileLocation
    {
        public FileLocation(int index, string oldPath)
        {
            this.Index = index;
            this.OldPath = oldPath;
            this.NewPath = string.Empty;
        }

        public int Index { get; set; }
        public string IndexString { get { return this.Index.ToString(); } }
        public string Name { get { return Path.GetFileName(this.OldPath); } }
        public string OldPath { get; set; }
        public string NewPath { get; set; }
        /// <summary>
        /// This is checked against the disk on every read, so a file removed after Apply makes it
        /// false again.
        /// </summary>
        public bool IsFound { get { return this.NewPath != string.Empty && File.Exists(this.NewPath); } }

        internal void Apply(LocationMatch match)
        {
            this.NewPath = match.Path;
        }
    }
}
