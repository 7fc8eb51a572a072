/*
 * Browser abstraction: Initialize takes a Windows Forms Control as its site, and Navigate loads a
 * URL string.
 */
using System.Windows.Forms;

namespace BELTETRA.Organizer.Core.WebBrowser
{
    public interface IWebBrowserAdapter
    {
        void Navigate(string url);
        void Initialize(Control site);

        bool CanShowOnSite { get; }
        bool Disposed { get; }
    }
}
