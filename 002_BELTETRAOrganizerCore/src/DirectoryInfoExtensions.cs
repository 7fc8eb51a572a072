/*
 * Extension methods that test whether one directory lies within another and give its path relative
 * to that base, by comparing full path strings.
 */
using System.IO;

namespace BELTETRA.Organizer.Core {
    public static class DirectoryInfoExtensions {
        public static bool IsInDirectoryOrSubdirectory(this DirectoryInfo directoryInfo, DirectoryInfo baseDirectory) {
            // Ending the base with exactly one separator stops a sibling such as C:\Photos2 from
            // matching C:\Photos; the equality test covers the base itself.
            string basePath = baseDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return directoryInfo.FullName == baseDirectory.FullName || directoryInfo.FullName.StartsWith(basePath);
        }

        public static string GetPathRelativeTo(this DirectoryInfo directoryInfo, DirectoryInfo baseDirectory) {
            if (!IsInDirectoryOrSubdirectory(directoryInfo, baseDirectory)) {
                throw new OrganizerException(string.Format("The directory '{0}' is not within the base directory '{1}'.", directoryInfo.FullName, baseDirectory.FullName));
            }

            if (baseDirectory.FullName == directoryInfo.FullName) {
                // The base directory itself has an empty relative path.
                return "";
            }

            // Strips the leading base path (without trailing separators) plus one directory
            // separator. For example, C:\Photos\2010\Trip relative to C:\Photos\ gives 2010\Trip.
            string basePath = baseDirectory.FullName.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
            return directoryInfo.FullName.Substring(basePath.Length);
        }
    }
}
