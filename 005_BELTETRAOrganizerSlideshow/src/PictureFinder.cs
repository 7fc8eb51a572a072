/*
 * Searches a folder tree for files with a given name, ignoring letter case. Find lower-cases the
 * name once, and ProcessDirectory walks the tree depth first. Each directory's own matching files
 * are added before its subdirectories are searched, so results come back in that order.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BELTETRA.Organizer.Slideshow
{
    public class PictureFinder
    {
        private DirectoryInfo rootDirectory;

        public PictureFinder(DirectoryInfo rootDirectory)
        {
            this.rootDirectory = rootDirectory;
        }

        public IList<LocationMatch> Find(string name)
        {
            List<LocationMatch> result = new List<LocationMatch>();
            this.ProcessDirectory(result, this.rootDirectory, name.ToLower());
            return result;
        }

        private void ProcessDirectory(IList<LocationMatch> result, DirectoryInfo directory, string lowerCharName)
        {
            foreach (FileInfo file in directory.GetFiles())
            {
                // Both sides are lower-cased, so "IMG_1.JPG" matches a request for "img_1.jpg".
                if (file.Name.ToLower() == lowerCharName)
                {
                    result.Add(new LocationMatch(file.FullName));
                }
            }

            // A subdirectory that can't be read is skipped, so the search goes on with the rest.
            foreach (DirectoryInfo subDirectory in directory.GetDirectories())
            {
                try
                {
                    this.ProcessDirectory(result, subDirectory, lowerCharName);
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }
    }

    /// <summary>
    /// Wraps the full path of one found file; FileLocation.Apply copies it into NewPath.
    /// </summary>
    public class LocationMatch
    {
        public LocationMatch(string path)
        {
            this.Path = path;
        }

        public string Path { get; set; }
    }
}
