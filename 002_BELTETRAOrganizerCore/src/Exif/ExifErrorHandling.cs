namespace BELTETRA.Organizer.Exif
{
    /// <summary>
    /// Controls how tag reading reports failures.
    /// </summary>
    public enum ExifErrorHandling
    {
        /// <summary>
        /// Any error will be handled by logging the error themselves,
        /// but no further action will be taken.
        /// </summary>
        Default,

        /// <summary>
        /// No error reporting is done at all.
        /// This basically means that this function will work without
        /// exception at all.
        /// </summary>
        Silent
    }
}
