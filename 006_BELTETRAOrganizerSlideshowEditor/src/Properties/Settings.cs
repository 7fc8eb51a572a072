using System.Configuration;
using System.Drawing;

namespace BELTETRA.Organizer.Slideshow.Editor.Properties
{
    /// <summary>
    /// The program's settings; the defaults are in App.config.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [ApplicationScopedSetting]
        [DefaultSettingValue("150, 150")]
        public Size DefaultImageSize
        {
            get { return (Size)this["DefaultImageSize"]; }
        }

        [UserScopedSetting]
        public RecentFilesList RecentFiles
        {
            get { return (RecentFilesList)this["RecentFiles"]; }
            set { this["RecentFiles"] = value; }
        }
    }
}
