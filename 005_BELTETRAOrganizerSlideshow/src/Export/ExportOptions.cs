/*
 * Settings for an export: target folder, prefix, and whether a slideshow file is written.
 */
namespace BELTETRA.Organizer.Slideshow.Export
{
    public class ExportOptions
    {

        public string TargetFolder { get; set; }

        public string Prefix { get; set; }

        public bool ExportSlideshowFile { get; set; }
    }
}
