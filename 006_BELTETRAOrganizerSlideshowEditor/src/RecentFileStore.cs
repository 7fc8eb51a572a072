using System.Collections.Generic;
using BELTETRA.Organizer.Slideshow.Editor.Properties;


namespace BELTETRA.Organizer.Slideshow.Editor
{
    /// <summary>
    /// Class RecentFilesList.
    /// Implements the <see cref="System.Collections.Generic.List{System.String}" />
    /// </summary>
    /// <seealso cref="System.Collections.Generic.List{System.String}" />
    [System.Serializable]
    public class RecentFilesList : List<string>
    {

    }

    /// <summary>
    /// Class RecentFileStore.
    /// </summary>
    public class RecentFileStore
    {
        /// <summary>
        /// Adds the specified file path.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        public void Add(string filePath)
        {
            // A path that is already listed keeps its old position. The match is exact and
            // case-sensitive, so two spellings of one file both get stored.
            if (!Settings.Default.RecentFiles.Contains(filePath))
            {
                Settings.Default.RecentFiles.Add(filePath);
            }

            // Index 0 is the oldest entry. Each call adds at most one path, so removing one
            // restores the limit: 11 entries drop back to 10.
            if (Settings.Default.RecentFiles.Count > 10)
            {
                Settings.Default.RecentFiles.RemoveAt(0);
            }
            Settings.Default.Save();
        }

        /// <summary>
        /// Gets all.
        /// </summary>
        /// <returns>IList<System.String>.</returns>
        public IList<string> GetAll()
        {
            // The setting is null until something has been stored. Add and Clear expect this to
            // have run, and the constructor's first SetRecentFiles call makes sure it does.
            if (Settings.Default.RecentFiles == null)
            {
                Settings.Default.RecentFiles = new RecentFilesList();
            }
            // This returns the settings list itself, so later changes reach any caller that holds
            // it.
            return Settings.Default.RecentFiles;
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            Settings.Default.RecentFiles.Clear();
            Settings.Default.Save();
        }
    }
}
