/*
 * Reads the requested tags for many files with one exiftool run and groups them by file path. Run
 * builds the command, gives the file paths to the process, and then polls every 100 ms. Each poll
 * drains new output lines through the parser, and one more drain follows after the process ends.
 * The parser returns the file it was filling, which is kept across polls so a file's tag lines
 * split between two drains still land together.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading;

using static BELTETRA.Core.Check;
using BELTETRA.Organizer.Core.ProgressMonitoring;

namespace BELTETRA.Organizer.Exif {
    public class ExifToolTagBatchReader : IExifTagBatch {
        private string currentFileName = string.Empty;
        private ProcessOutputCache processOutputCache;
        private Monitorable monitorable;
        private ExifToolResultParser parser;
        private IDictionary<string, IList<ExifTag>> batchResults;
        private IList<string> filePaths;
        private string exifToolLocation;
        private string[] tags;

        public ExifToolTagBatchReader(string exifToolLocation, IList<string> filePaths, string[] tags, ExifToolResultParser parser) {
            processOutputCache = new ProcessOutputCache();
            monitorable = new Monitorable();
            ErrorHandling = ExifErrorHandling.Default;
            this.parser = parser;
            batchResults = new Dictionary<string, IList<ExifTag>>();
            this.filePaths = filePaths;
            this.exifToolLocation = exifToolLocation;
            this.tags = tags;
        }

        public ExifErrorHandling ErrorHandling { get; set; }

        public IDictionary<string, IList<ExifTag>> Run() {
            // The tool prints no "========" line for a single file, so its tags go under its path.
            currentFileName = filePaths.Count == 1 ? filePaths[0] : string.Empty;
            if (filePaths.Count == 1) batchResults[currentFileName] = new List<ExifTag>();

            processOutputCache = new ProcessOutputCache();
            string command = string.Empty;

            foreach (string tag in tags)
            {
                command += " -" + tag;
            }

            // -@ - makes exiftool read further arguments from standard input; the file paths go to
            // StartProcess rather than onto the command.
            command += " -@ -";

            ProcessStarter ps = new ProcessStarter(exifToolLocation, command, processOutputCache);
            ps.StartProcess(filePaths.ToArray());

            // monitor results
            while (ps.IsRunning)
            {
                ParseBatchResults();
                Thread.Sleep(100);
            }
            ps.Dispose();

            // A final drain picks up the lines IsRunning waited for after the last check.
            ParseBatchResults();
            // Any error line fails the whole batch unless ErrorHandling is Silent, and the tags
            // gathered so far are then not returned.
            if (processOutputCache.HasErrors && ErrorHandling != ExifErrorHandling.Silent) {
                throw new ExifReaderException(processOutputCache.ErrorText);
            }

            return batchResults;
        }

        private void ParseBatchResults() {
            IList<string> output = processOutputCache.GetOutputAndClear();
            currentFileName = parser.ParseBatchResults(output, currentFileName, batchResults);
            // batchResults.Count counts files whose header has been seen, so with 3 of 10 files
            // started this shows "Processing file... 3/10".
            monitorable.SetStatusDescription(string.Format("Processing file... {0}/{1}", batchResults.Count, filePaths.Count));
        }

        public IMonitorable Monitorable { get { return monitorable; } }
    }
}
