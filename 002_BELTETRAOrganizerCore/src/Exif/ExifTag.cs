/*
 * One key and value parsed from a line of exiftool output.
 */
namespace BELTETRA.Organizer.Exif {
    public class ExifTag {
        public string Key { get; set; }
        public string Value { get; set; }

        public ExifTag() { }
    }
}
