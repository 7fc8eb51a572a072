using System.Collections.Generic;

namespace BELTETRA.Organizer.Exif {
    public class ExifToolResultParser {

        /// <summary>
        /// Lines without a colon are skipped. Only the first colon splits a line, so a value such
        /// as "12:30:00" stays whole.
        /// </summary>
        public IList<ExifTag> Parse(IList<string> lines) {
            IList<ExifTag> tags = new List<ExifTag>();

            foreach(string line in lines)
            {
                ExifTag tag = ParseTagLine(line);
                if (tag != null)
                {
                    tags.Add(tag);
                }
            }

            return tags;
        }

        /// <summary>
        /// Lines starting with "=" begin a new file. Tag lines then belong to that file until the
        /// next "=" line. The current file is returned so that parsing can continue across output
        /// chunks.
        /// </summary>
        public string ParseBatchResults(IList<string> lines, string currentFileName, IDictionary<string, IList<ExifTag>> batchResults) {
            foreach(string line in lines)
            {
                if (line.StartsWith("="))
                {
                    int idx = line.IndexOf(" ");
                    // Takes the text after the first space. For example, "======== C:/a/b.jpg"
                    // gives "C:/a/b.jpg", which becomes C:\a\b.jpg with the system's separator. A
                    // line with no space keeps the whole line, including the "=" signs.
                    string fileName = line.Substring(idx + 1, line.Length - idx - 1);
                    fileName = fileName.Replace('/', System.IO.Path.DirectorySeparatorChar);
                    batchResults[fileName] = new List<ExifTag>();
                    currentFileName = fileName;
                }
                else
                {
                    ExifTag tag = ParseTagLine(line);
                    if (tag != null)
                    {
                        // A tag line seen before any "=" line goes to the name passed in, which
                        // must have an entry (the reader's single file) or it throws.
                        batchResults[currentFileName].Add(tag);
                    }
                }
            }

            return currentFileName;
        }

        private ExifTag ParseTagLine(string line) {
            int index = line.IndexOf(":");

            if (index < 0)
            {
                return null;
            }

            string key = line.Substring(0, index).Trim();
            string value = line.Substring(index + 1, line.Length - index - 1).Trim();
            
            return new ExifTag { Key = key, Value = value };
        }
    }
}
