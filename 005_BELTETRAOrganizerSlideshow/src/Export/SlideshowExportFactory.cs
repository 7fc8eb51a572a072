/*
 * Builds an exporter for the given slideshow, backed by a new IODiskAdapter.
 */
namespace BELTETRA.Organizer.Slideshow.Export
{
    public class SlideshowExportFactory : ISlideshowExportFactory
    {
        public ISlideshowExport Create(Slideshow slideshow)
        {
            return new SlideshowExport(slideshow, new IODiskAdapter());
        }
    }
}
