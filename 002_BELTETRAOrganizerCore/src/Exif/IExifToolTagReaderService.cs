/*
 * Reads ExifTag lists for one file, or for several files through BatchReadTags. Overloads add an
 * ExifErrorHandling mode and a params list of tag strings that narrows what is read.
 */
using System.Collections.Generic;
using System.Collections;
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Exif
{
    public interface IExifToolTagReaderService
    {
        IList<ExifTag> ReadTags(string filePath);
        IList<ExifTag> ReadTags(string filePath, ExifErrorHandling errorHandling);
        IList<ExifTag> ReadTags(string filePath, params string[] tags);
        IList<ExifTag> ReadTags(string filePath, ExifErrorHandling errorHandling, params string[] tags);
        /// <summary>
        /// Returns a batch object rather than the tags themselves; the tags come from calling Run
        /// on it.
        /// </summary>
        IExifTagBatch BatchReadTags(IList<string> filePaths, params string[] tags);
        IExifTagBatch BatchReadTags(IList<string> filePaths, ExifErrorHandling errorHandling, params string[] tags);
    }
}
