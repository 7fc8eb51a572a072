using System.IO;

namespace BELTETRA.Organizer.Slideshow.Export
{
    /// <summary>
    /// IDiskAdapter over the real file system. CopyFile overwrites an existing target, since the
    /// user has already been asked about existing files.
    /// </summary>
    public class IODiskAdapter : IDiskAdapter
    {
        public void CopyFile(string sourceFile, string targetFile)
        {
            File.Copy(sourceFile, targetFile, true);
        }

        public bool ExistsFile(string path)
        {
            return File.Exists(path);
        }

        public bool ExistsDirectory(string path)
        {
            return Directory.Exists(path);
        }

        public string GetExtension(string fileName)
        {
            return Path.GetExtension(fileName);
        }

        public string Combine(string path1, string path2)
        {
            return Path.Combine(path1, path2);
        }
    }
}
