using System;


namespace BELTETRA.Organizer.Slideshow.Editor
{
    /// <summary>
    /// Class OpenRecentFileEventArgs.
    /// </summary>
    public class OpenRecentFileEventArgs : EventArgs
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OpenRecentFileEventArgs"/> class.
        /// </summary>
        /// <param name="path">The path.</param>
        public OpenRecentFileEventArgs(string path)
        {
            // Path can only be set here, so it does not change after construction.
            Path = path;
        }

        /// <summary>
        /// Gets the path.
        /// </summary>
        /// <value>The path.</value>
        public string Path { get; private set; }
    }
}
