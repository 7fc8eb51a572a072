/*
 * Exports a collection to a folder under given options, checks whether any target file exists, and
 * is created per slideshow.
 */
namespace BELTETRA.Organizer.Slideshow.Export
{
    public interface ISlideshowExport
    {
        void ExportCollectionToFolder(ExportOptions options);
        bool ExistsAnyTargetFile(ExportOptions options);
    }

    public interface ISlideshowExportFactory
    {
        ISlideshowExport Create(Slideshow slideshow);
    }
}
