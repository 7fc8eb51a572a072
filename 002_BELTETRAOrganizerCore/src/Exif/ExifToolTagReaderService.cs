/*
 * Entry point for exif reading that makes a new ExifToolTagReader and parser for every call, so
 * calls share nothing but the tool location. Single-file reads wrap any exception in an
 * ExifReaderException naming the file, including the reader's own ExifReaderException for tool
 * errors.
 */
using System;
using System.Collections.Generic;
using System.IO;

using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core.Exceptions;

namespace BELTETRA.Organizer.Exif {
    public class ExifToolTagReaderService : IExifToolTagReaderService {
        private string exifToolLocation;

        /// <summary>
        /// Defaults to exiftool.exe in an Exif folder under the application's base directory.
        /// </summary>
        public ExifToolTagReaderService()
            : this(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Exif"), "exiftool.exe")) { }

        public ExifToolTagReaderService(string exifToolLocation) {
            // A missing tool file fails here, at construction, not at the first read.
            Require.FileExists(exifToolLocation);
            this.exifToolLocation = exifToolLocation;
        }

        #region IExifToolTagReaderService

        public IList<ExifTag> ReadTags(string filePath, ExifErrorHandling errorHandling) {
            try {
                return new ExifToolTagReader(exifToolLocation, new ExifToolResultParser()).ReadTags(filePath, errorHandling);
            }
            catch (Exception ex) {
                throw new ExifReaderException("There was a problem reading exif information from " + filePath, ex);
            }
        }

        public IList<ExifTag> ReadTags(string filePath) {
            return ReadTags(filePath, ExifErrorHandling.Default);
        }

        /// <summary>
        /// params lets callers list tag names directly, as in ReadTags(path, "Make", "Model").
        /// </summary>
        public IList<ExifTag> ReadTags(string filePath, params string[] tags) {
            return ReadTags(filePath, ExifErrorHandling.Default, tags);
        }

        public IList<ExifTag> ReadTags(string filePath, ExifErrorHandling errorHandling, params string[] tags) {
            try {
                return new ExifToolTagReader(exifToolLocation, new ExifToolResultParser()).ReadTags(filePath, tags, errorHandling);
            }
            catch (Exception ex) {
                throw new ExifReaderException("There was a problem reading exif information from " + filePath, ex);
            }
        }

        public IExifTagBatch BatchReadTags(IList<string> filePaths, params string[] tags) {
            return BatchReadTags(filePaths, ExifErrorHandling.Default, tags);
        }

        public IExifTagBatch BatchReadTags(IList<string> filePaths, ExifErrorHandling errorHandling, params string[] tags) {
            // Only building the batch reader is wrapped; exceptions from its later Run reach the
            // caller unwrapped.
            try {
                return new ExifToolTagReader(exifToolLocation, new ExifToolResultParser()).BatchReadTags(filePaths, tags, errorHandling);
            }
            catch (Exception ex) {
                throw new ExifReaderException("There was a problem reading exif information", ex);
            }
        }

        #endregion
    }
}
