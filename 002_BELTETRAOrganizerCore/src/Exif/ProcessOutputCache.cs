/*
 * Buffers a process's output and error lines for readers on other threads. Every member locks on
 * the cache itself, so appends and reads never interleave.
 */
using System.Collections.Generic;
using System.Linq;

namespace BELTETRA.Organizer.Exif {
    public class ProcessOutputCache {
        private IList<string> outputCache;
        private IList<string> errorCache;

        public ProcessOutputCache() {
            outputCache = new List<string>();
            errorCache = new List<string>();
        }

        public bool HasErrors {
            get {
                lock (this) {
                    return errorCache.Count > 0;
                }
            }
        }

        /// <summary>
        /// Copies and empties the buffer in one locked step, so a line appended meanwhile is
        /// neither lost nor returned twice; Output copies without clearing.
        /// </summary>
        public IList<string> GetOutputAndClear() {
            lock (this) {
                List<string> list = outputCache.ToList();
                outputCache.Clear();
                return list;
            }
        }

        public IList<string> Output {
            get {
                lock (this) {
                    return outputCache.ToList();
                }
            }
        }

        public string ErrorText {
            get {
                lock (this) {
                    // Empty when no error line was appended; error lines are never cleared.
                    return string.Join(System.Environment.NewLine, errorCache.ToArray());
                }
            }
        }

        public void AppendLine(string line) {
            lock (this) {
                outputCache.Add(line);
            }
        }

        public void AppendErrorLine(string line) {
            lock (this) {
                errorCache.Add(line);
            }
        }
    }
}
