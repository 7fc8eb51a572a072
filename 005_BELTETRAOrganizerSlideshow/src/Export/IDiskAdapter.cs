/*
 * Puts file copying, existence checks and path helpers behind an interface for the export code.
 */
namespace BELTETRA.Organizer.Slideshow.Export
{
    public interface IDiskAdapter
    {
        void CopyFile(string sourceFile, string targetFile);

        bool ExistsFile(string path);

        bool ExistsDirectory(string path);

        string GetExtension(string fileName);

        string Combine(string path1, string path2);
    }
}
