/*
 * Browser adapter that opens a URL by starting it with Process.Start and cannot host a page inside
 * a control.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;

namespace BELTETRA.Organizer.Core.WebBrowser
{
	public class StartProcessAdapter : IWebBrowserAdapter
	{
		public void Navigate(string url)
		{
			Process.Start(url);
		}

		public void Initialize(Control site)
		{
			// Always throws; this matches CanShowOnSite returning false, since this adapter has no
			// site to draw on.
			throw new NotSupportedException();
		}

		public bool CanShowOnSite
		{
			get { return false; }
		}

		public bool Disposed
		{
			get { return false; }
		}
	}
}
