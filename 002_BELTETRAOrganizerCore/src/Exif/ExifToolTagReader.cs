/*
 * Runs exiftool once for a single file and parses its whole output into tags. It raises an
 * ExifReaderException when the tool wrote errors, unless errors are set to Silent. Each ReadTags
 * call replaces the output cache and the results, so an instance holds only its latest read.
 * BatchReadTags runs nothing itself; it returns a batch reader whose Run does the work.
 */
using System.Collections.Generic;
using System.Text;

using static BELTETRA.Core.Check;

namespace BELTETRA.Organizer.Exif {
    public class ExifToolTagReader {
        private string exifToolLocation;
        private IList<ExifTag> results;
        private ExifToolResultParser parser;
        private ProcessOutputCache processOutputCache;

        public ExifToolTagReader(string exifToolLocation, ExifToolResultParser parser) {
            Require.FileExists(exifToolLocation);
            this.exifToolLocation = exifToolLocation;
            results = new List<ExifTag>();
            this.parser = parser;
        }

        public IList<ExifTag> ReadTags(string filePath) {
            return ReadTags(filePath, new string[] { }, ExifErrorHandling.Default);
        }

        public IList<ExifTag> ReadTags(string filePath, ExifErrorHandling errorHandling) {
            return ReadTags(filePath, new string[] { }, errorHandling);
        }

        public IList<ExifTag> ReadTags(string filePath, string[] tags) {
            return ReadTags(filePath, tags, ExifErrorHandling.Default);
        }

        public IList<ExifTag> ReadTags(string filePath, string[] tags, ExifErrorHandling errorHandling) {
            ReadTagProcess(filePath, tags);
            ParseResults();

            if (processOutputCache.HasErrors && errorHandling != ExifErrorHandling.Silent) {
                throw new ExifReaderException(processOutputCache.ErrorText);
            }

            return results;
        }

        public IExifTagBatch BatchReadTags(IList<string> filePaths, string[] tags) {
            return BatchReadTags(filePaths, tags, ExifErrorHandling.Default);
        }

        public IExifTagBatch BatchReadTags(IList<string> filePaths, string[] tags, ExifErrorHandling errorHandling) {
            return new ExifToolTagBatchReader(exifToolLocation, filePaths, tags, parser) { ErrorHandling = errorHandling };
        }

        private void ParseResults() {
            results = parser.Parse(processOutputCache.Output);
        }
        
        private void ReadTagProcess(string filePath, string[] tags) {
            // create new cache
            processOutputCache = new ProcessOutputCache();

            // The path is quoted so spaces and quotes stay one argument; tag names follow
            // unquoted, so tags {"Make", "Model"} add " -Make -Model".
            string command = QuoteArgument(filePath);
            if (tags.Length > 0) {
                command += " -" + string.Join(" -", tags);
            }

            ProcessStarter ps = new ProcessStarter(exifToolLocation, command, processOutputCache);
            ps.StartProcess();
            ps.Dispose();
        }

        /// <summary>
        /// Quotes one argument by the Windows command-line rules: backslashes are literal except
        /// before a quote, where each is doubled and the quote itself escaped. Example: C:\dir\
        /// becomes "C:\dir\\", because its trailing backslash stands before the closing quote. Null
        /// gives an empty quoted string.
        /// </summary>
        private static string QuoteArgument(string argument) {
            StringBuilder quoted = new StringBuilder("\"");
            int backslashes = 0;

            foreach (char c in argument ?? string.Empty) {
                if (c == '\\') {
                    backslashes++;
                    continue;
                }

                quoted.Append('\\', c == '"' ? backslashes * 2 + 1 : backslashes);
                quoted.Append(c);
                backslashes = 0;
            }

            quoted.Append('\\', backslashes * 2);
            quoted.Append('"');
            return quoted.ToString();
        }
    }
}
